using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Просмотр текста (слип-чеки платёжного терминала, которые не удалось напечатать): только
    /// чтение, кнопка "Закрыть".
    /// </summary>
    public class FrmText : Form
    {
        private readonly TextBox _text;

        public FrmText()
        {
            FormBorderStyle = FormBorderStyle.Sizable;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            ClientSize = new Size(480, 520);

            _text = new TextBox
            {
                Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false,
                Font = new Font(FontFamily.GenericMonospace, 9f),
                Location = new Point(12, 12), Size = new Size(456, 462),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            Button close = new Button
            {
                Text = "Закрыть", Location = new Point(382, 484), Size = new Size(86, 26), DialogResult = DialogResult.Cancel,
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right
            };
            Controls.AddRange(new Control[] { _text, close });
            CancelButton = close;
        }

        public DialogResult ShowDialog(string caption, string text)
        {
            Text = caption;
            _text.Text = (text ?? string.Empty).Replace("\r\n", "\n").Replace("\n", "\r\n");
            return ShowDialog();
        }
    }
}
