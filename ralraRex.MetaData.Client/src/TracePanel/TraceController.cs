/*
 * Routes System.Diagnostics.Trace output into a WinForms text box. Initialize stores the target
 * box and, on its first call only, registers one private TraceListener with Trace.Listeners. Every
 * Write or WriteLine then goes through Append, which drops the text while Enabled is false and
 * otherwise appends it on the box's UI thread. Clear empties the box under the same thread rule.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace ralraRex.MetaData.TracePanel
{
    /// <summary>
    /// Панель трассировки: сообщения System.Diagnostics.Trace выводятся в текстовое поле, пока
    /// вывод включён (Enabled).
    /// </summary>
    public static class TraceController
    {
        /// <summary>
        /// Registered once by Initialize. Both write methods funnel into Append, so the Enabled
        /// flag and the thread check apply to every trace message.
        /// </summary>
        private class TextBoxListener : TraceListener
        {
            public override void Write(string message)
            {
                Append(message);
            }

            public override void WriteLine(string message)
            {
                Append(message + Environment.NewLine);
            }
        }

        private static TextBox textBox;
        private static TextBoxListener listener;

        /// <summary>Выводить ли сообщения в панель.</summary>
        public static bool Enabled { get; set; }

        /// <summary>Панель вывода - текстовое поле textBox.</summary>
        public static void Initialize(TextBox output)
        {
            textBox = output;
            // Repeat calls only swap the target box. The null check keeps a second listener from
            // being added, which would print every message twice.
            if (listener == null)
            {
                listener = new TextBoxListener();
                Trace.Listeners.Add(listener);
            }
        }

        /// <summary>Очищает панель.</summary>
        public static void Clear()
        {
            // Local copy, so the disposed check and the call use the same box even if Initialize
            // replaces it meanwhile.
            TextBox output = textBox;
            if (output == null || output.IsDisposed)
                return;
            // Trace may be written from any thread. BeginInvoke queues the work to the box's
            // thread without blocking the writer.
            if (output.InvokeRequired)
                output.BeginInvoke(new Action(output.Clear));
            else
                output.Clear();
        }

        private static void Append(string text)
        {
            TextBox output = textBox;
            // Text written while Enabled is false is discarded, not buffered for later.
            if (!Enabled || output == null || output.IsDisposed)
                return;
            if (output.InvokeRequired)
                output.BeginInvoke(new Action(() => output.AppendText(text)));
            else
                output.AppendText(text);
        }
    }
}
