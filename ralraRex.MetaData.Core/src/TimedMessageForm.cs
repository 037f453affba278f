/*
 * Shows a small topmost dialog with a system icon and message text. It closes itself when a
 * Windows Forms timer ticks after the window is shown, or earlier when the user clicks the form or
 * its text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Окно сообщения, которое закрывается само по истечении заданного времени.
    /// </summary>
    public class TimedMessageForm : Form
    {
        private readonly Timer timer = new Timer();

        public TimedMessageForm(string caption, string message, MessageBoxIcon icon, int timeout)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.AutoSize = true;
            panel.FlowDirection = FlowDirection.LeftToRight;
            PictureBox picture = new PictureBox();
            picture.Size = new Size(32, 32);
            picture.Image = IconOf(icon).ToBitmap();
            panel.Controls.Add(picture);
            Label label = new Label();
            label.AutoSize = true;
            // Width 480 with height 0 wraps the text at 480 pixels and leaves the height
            // unlimited.
            label.MaximumSize = new Size(480, 0);
            label.Text = message;
            panel.Controls.Add(label);
            Controls.Add(panel);

            Click += delegate { Close(); };
            label.Click += delegate { Close(); };
            // The timer rejects intervals of zero or less, so the value is clamped to at least 1
            // ms; e.g. a timeout of 0 closes the form almost at once.
            timer.Interval = Math.Max(1, timeout);
            // Stopping first keeps the timer from ticking again while the form closes.
            timer.Tick += delegate { timer.Stop(); Close(); };
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Starting the timer here rather than in the constructor makes the timeout count from
            // when the window appears.
            timer.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }

        private static Icon IconOf(MessageBoxIcon icon)
        {
            // Error also covers Hand and Stop, and Warning covers Exclamation, because these share
            // values; None and Information fall through to the information icon.
            switch (icon)
            {
                case MessageBoxIcon.Error:
                    return SystemIcons.Error;
                case MessageBoxIcon.Warning:
                    return SystemIcons.Warning;
                case MessageBoxIcon.Question:
                    return SystemIcons.Question;
                default:
                    return SystemIcons.Information;
            }
        }
    }
}
