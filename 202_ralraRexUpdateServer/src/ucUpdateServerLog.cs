/*
 * Read-only log view for the update server. Init loads the logger's accumulated Messages into the
 * text box and then appends each new message as its own line. Init and Dispose both call Detach,
 * so at most one logger is subscribed at a time, and the control stops listening once disposed.
 */
using System;
using System.Windows.Forms;

namespace ralraRex.UpdateServer
{
    /// <summary>
    /// Журнал (только чтение): текст журнала на момент Init и каждая новая его строка.
    /// </summary>
    public class ucUpdateServerLog : UserControl
    {
        private readonly TextBox tbLog;
        private UpdateServerLogger _logger;

        public ucUpdateServerLog()
        {
            tbLog = new TextBox();
            tbLog.Multiline = true;
            tbLog.ReadOnly = true;
            tbLog.ScrollBars = ScrollBars.Both;
            tbLog.WordWrap = false;
            tbLog.Dock = DockStyle.Fill;
            tbLog.Name = "tbLog";
            Controls.Add(tbLog);
            Name = "ucUpdateServerLog";
        }

        public void Init(UpdateServerLogger logger)
        {
            Detach();
            _logger = logger;
            // The existing text is loaded before subscribing, so only messages raised afterwards
            // are appended.
            tbLog.Text = logger.Messages;
            _logger.Message += OnMessage;
        }

        public string LogText
        {
            get { return tbLog.Text; }
        }

        private void OnMessage(string message)
        {
            // Each message gets a trailing newline so consecutive messages land on separate lines.
            ServerForm.Syncronized(this, () => tbLog.AppendText(message + Environment.NewLine));
        }

        /// <summary>
        /// Прокрутка к последней строке журнала.
        /// </summary>
        public void Scroll2End()
        {
            // Moving the caret to the text length and then calling ScrollToCaret brings the last
            // line into view.
            tbLog.SelectionStart = tbLog.TextLength;
            tbLog.ScrollToCaret();
        }

        private void Detach()
        {
            if (_logger != null)
                _logger.Message -= OnMessage;
            _logger = null;
        }

        protected override void Dispose(bool disposing)
        {
            Detach();
            base.Dispose(disposing);
        }
    }
}
