/*
 * Shows a grey hint over an empty, unfocused text box by laying a transparent Label over the whole
 * box. The label's own text holds the hint, so Text is never touched. UpdateCue recomputes the
 * label's visibility after every change of text, focus or hint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Поле ввода с подсказкой: пока поле пустое и не в фокусе, в нём серым показан текст Cue.
    /// Подсказка не входит в Text.
    /// </summary>
    public class CueTextBox : TextBox
    {
        private readonly Label cueLabel;

        public CueTextBox()
        {
            cueLabel = new Label
            {
                AutoSize = false,
                Dock = DockStyle.Fill,
                ForeColor = SystemColors.GrayText,
                BackColor = Color.Transparent,
                TextAlign = ContentAlignment.MiddleLeft,
                Cursor = Cursors.IBeam
            };
            // Clicks on the label would otherwise land on the label rather than the box, so the
            // click hands focus to the box.
            cueLabel.Click += delegate { Focus(); };
            Controls.Add(cueLabel);
            UpdateCue();
        }

        [DefaultValue("")]
        [Localizable(true)]
        public string Cue
        {
            get { return cueLabel.Text; }
            set
            {
                cueLabel.Text = value ?? string.Empty;
                UpdateCue();
            }
        }

        /// <summary>
        /// Виден ли сейчас текст подсказки.
        /// </summary>
        [Browsable(false)]
        public bool CueVisible
        {
            get { return cueLabel.Visible; }
        }

        private void UpdateCue()
        {
            // The hint is visible only when the box is empty, not focused and the hint itself is
            // non-empty.
            cueLabel.Visible = TextLength == 0 && !Focused && cueLabel.Text.Length > 0;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // Runs before base so that handlers of TextChanged already see the updated CueVisible.
            UpdateCue();
            base.OnTextChanged(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            UpdateCue();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            UpdateCue();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // Keeps the hint in the same font as the typed text.
            cueLabel.Font = Font;
        }
    }
}
