/*
 * Shows a log window that appends each message as a new line prefixed with the local time, in a
 * read-only text box that fills the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ActRevaluation2.Client
{
    /// <summary>
    /// Журнал автоматической переоценки: окно со строками хода работы, каждая со временем записи.
    /// </summary>
    public class AutoRevaluationJournalForm : Form
    {
        private readonly TextBox _text;

        public AutoRevaluationJournalForm()
        {
            Text = "Журнал автоматической переоценки";
            ClientSize = new Size(640, 400);
            StartPosition = FormStartPosition.CenterScreen;
            _text = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                Dock = DockStyle.Fill
            };
            Controls.Add(_text);
        }

        /// <summary>Добавляет строку в журнал.</summary>
        public void Write(string message)
        {
            // The time is written as HH:mm:ss (for example "14:05:09 message"), with a line break
            // after each message.
            _text.AppendText(string.Format("{0:HH:mm:ss} {1}{2}", DateTime.Now, message, Environment.NewLine));
            // Pending window messages are processed so the new line is painted while the caller
            // keeps working on the same thread.
            Application.DoEvents();
        }
    }
}
