/*
 * A dialog for long text. It shows the text in a read-only scrolling box with OK and Cancel
 * buttons and returns DialogResult.OK or Cancel when shown modally. An empty caption falls back to
 * a default title.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Длинное сообщение с прокруткой и кнопками "ОК" и "Отмена".
    /// </summary>
    public class MessageForm : Form
    {
        public MessageForm(string text, string caption)
        {
            Text = string.IsNullOrEmpty(caption) ? "Внимание" : caption;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(520, 320);
            MinimizeBox = false;
            // Line endings are normalized in two steps: CRLF is cut to LF, then every LF becomes
            // CRLF. Text with either Windows or bare-LF breaks therefore shows as separate lines,
            // and null text shows as empty.
            TextBox message = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                Dock = DockStyle.Fill,
                Text = (text ?? string.Empty).Replace("\r\n", "\n").Replace("\n", "\r\n")
            };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            Button cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = "ОК", DialogResult = DialogResult.OK };
            // With right-to-left flow, Cancel is added first and sits at the right edge, with OK
            // to its left.
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(message);
            Controls.Add(buttons);
            // Enter presses OK and Esc presses Cancel.
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
