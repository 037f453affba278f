using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ARMCommon.Controls;

namespace ralraRex.ARMCasherNew.Controls
{
    /// <summary>
    /// Подпись и значение итогов чека ("СУММА К ОПЛАТЕ" и сумма крупным шрифтом): Label сверху,
    /// TextBox только для чтения под ней.
    /// </summary>
    public class ARMInfoLabel : UserControl
    {
        private readonly ARMLabel _label;
        private readonly TextBox _textBox;

        public ARMInfoLabel()
        {
            _label = new ARMLabel { CharacterCasing = CharacterCasing.Normal, Dock = DockStyle.Top, AutoSize = false, Height = 18, TextAlign = ContentAlignment.MiddleLeft };
            _textBox = new TextBox
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                TabStop = false,
                BorderStyle = BorderStyle.None,
                TextAlign = HorizontalAlignment.Right,
                BackColor = SystemColors.Window,
                Font = new Font("Arial", 24F, FontStyle.Bold, GraphicsUnit.Point, 204)
            };
            SuspendLayout();
            Controls.Add(_textBox);
            Controls.Add(_label);
            ResumeLayout(false);
        }

        [Browsable(false)]
        public ARMLabel Label => _label;

        [Browsable(false)]
        public TextBox TextBox => _textBox;

        /// <summary>Текст подписи.</summary>
        [DefaultValue("")]
        public string LabelText
        {
            get { return _label.Text; }
            set { _label.Text = value; }
        }

        /// <summary>Цвет значения.</summary>
        public Color TextBoxForeColor
        {
            get { return _textBox.ForeColor; }
            set { _textBox.ForeColor = value; }
        }

        protected override void OnFontChanged(System.EventArgs e)
        {
            base.OnFontChanged(e);
            _label.Font = Font;
        }
    }
}
