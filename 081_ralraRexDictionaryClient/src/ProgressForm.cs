/*
 * A progress dialog that runs a caller-supplied handler once it is shown. It mirrors
 * System.Diagnostics trace output into a borderless text box above a progress bar. The nested
 * listener keeps a rolling buffer of recent messages. On every write it rewrites the whole text
 * box, logs the buffer and scrolls to the end. The dialog refuses to close until the caller sets
 * End to true.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client
{
    internal class ProgressForm : Form
    {
        public ProgressBar progress;
        public TextBoxTrace trace;
        public TextBox text;

        public bool End;

        public ProgressForm(EventHandler importFunction)
        {
            FormClosing += ProgressForm_FormClosing;
            StartPosition = FormStartPosition.CenterScreen;

            // The import handler is attached to Shown, so work starts only after the dialog is
            // visible, and the handler receives the form as sender.
            Shown += importFunction;

            FormBorderStyle = FormBorderStyle.FixedDialog;
            Padding = new Padding(10);
            ShowInTaskbar = false;
            // Without a control box, closing is left to code that sets End and then calls Close.
            ControlBox = false;
            Height = 60;
            Width = 350;

            progress = new ProgressBar();
            progress.Dock = DockStyle.Fill;
            progress.Maximum = 100;
            Controls.Add(progress);
            progress.Parent = this;

            text = new TextBox();
            text.Enter += TextTrace_Enter;
            text.BorderStyle = BorderStyle.None;
            text.BackColor = BackColor;
            text.Dock = DockStyle.Top;
            text.Multiline = true;
            Controls.Add(text);
            text.Parent = this;
            
            trace = new TextBoxTrace(text);
            // The listener is added globally and is removed again once the form has closed.
            Trace.Listeners.Add(trace);
            FormClosed += (s, e) => Trace.Listeners.Remove(trace);
            trace.Enabled = true;
            trace.Clear();
        }

        public ProgressBar ProgressBar
        {
            get { return progress; }
        }

        private void TextTrace_Enter(object sender, EventArgs e)
        {
            // Focus is passed to the progress bar so the trace text box never keeps keyboard
            // focus.
            progress.Focus();
        }

        private void ProgressForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close request is cancelled while End is false, whatever its source.
            e.Cancel = !End;
        }

        internal class TextBoxTrace : TraceListener
        {
            private const int MAX_LINES = 100;

            private TextBox textBox;
            private ArrayList lines;
            private int lineCounter;

            private bool enabled;

            public bool Enabled
            {
                get
                {
                    return enabled;
                }

                set
                {
                    enabled = value;
                }
            }

            public TextBoxTrace(TextBox textBox)
            {
                this.textBox = textBox;
                lines = new ArrayList();

                Clear();
            }

            // Clears the text box its internal buffers.
            public void Clear()
            {
                textBox.Text = "";
                lineCounter = 0;
                lines.Clear();
            }

            // Writes a message to the trace.
            public override void Write(string message)
            {
                if (!enabled)
                {
                    return;
                }
                WriteStr(message);
            }

            // Writes a message to the trace and terminates the line.
            public override void WriteLine(string message)
            {
                // Same path as Write: each message becomes its own buffered line, whether or not
                // it ends a line.
                if (!enabled)
                {
                    return;
                }
                WriteStr(message);
            }

            private void WriteStr(string message)
            {
                // Trimming runs before the add, so with MAX_LINES at 100 the buffer tops out at
                // 101 messages: at 101 one is dropped, then one is added.
                if (lines.Count > MAX_LINES)
                    lines.RemoveAt(0);

                lineCounter++;
                lines.Add(message);

                StringBuilder sb = new StringBuilder();
                foreach (string s in lines)
                {
                    sb.Append(s);
                    sb.Append(Environment.NewLine);
                }
                // The whole buffer is sent to the logger on every write, not just the new message.
                Logger.Info(sb.ToString());
                textBox.Text = sb.ToString();

                int textLength = textBox.Text.Length;
                if (textLength > 0)
                {
                    // The caret goes to the last character and the box scrolls there, keeping the
                    // newest line in view.
                    textBox.Select(textLength - 1, 0);
                    textBox.ScrollToCaret();
                }
            }
        }
    }
}
