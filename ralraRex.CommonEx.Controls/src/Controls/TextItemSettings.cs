/*
 * Lets the user pick a font, a text colour and a background colour for a TextItem through the
 * standard dialogs, and previews the result in a bordered label. Each button builds a new TextItem
 * that changes one part and copies the other two from the current item. SetItem stores it,
 * repaints the sample and raises SettingsChanged. Init stores and repaints without the event, so a
 * caller can load a starting value without getting a change notification.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Настройка оформления текста (TextItem): образец и кнопки выбора шрифта, цвета текста и
    /// фона; каждое изменение поднимает SettingsChanged.
    /// </summary>
    public class TextItemSettings : UserControl
    {
        private readonly Label sample;
        private readonly Button buttonFont;
        private readonly Button buttonForeColor;
        private readonly Button buttonBackColor;
        /// <summary>
        /// Starts as TextItem.Empty, and Init swaps null for Empty, so item is never null and the
        /// button handlers read its parts without checks.
        /// </summary>
        private TextItem item = TextItem.Empty;

        public TextItemSettings()
        {
            sample = new Label { Text = "Образец", AutoSize = false, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, BorderStyle = BorderStyle.FixedSingle };
            buttonFont = new Button { Text = "Шрифт", Dock = DockStyle.Right, Width = 60 };
            buttonForeColor = new Button { Text = "Текст", Dock = DockStyle.Right, Width = 60 };
            buttonBackColor = new Button { Text = "Фон", Dock = DockStyle.Right, Width = 60 };
            // The fill sample is added first because docking runs in reverse order of the
            // collection; the buttons added later claim the right edge first, giving, left to
            // right, sample, background, text, font.
            Controls.Add(sample);
            Controls.Add(buttonBackColor);
            Controls.Add(buttonForeColor);
            Controls.Add(buttonFont);
            Height = 25;

            buttonFont.Click += delegate
            {
                // When the item has no font, the dialog opens on this control's own font, the same
                // fallback the sample uses.
                using (FontDialog dialog = new FontDialog { Font = item.Font ?? Font })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        SetItem(new TextItem(item.BackColor, item.ForeColor, dialog.Font));
                }
            };
            buttonForeColor.Click += delegate
            {
                // An empty colour means unset; the dialog then starts from this control's colour
                // instead of an empty one.
                using (ColorDialog dialog = new ColorDialog { Color = item.ForeColor.IsEmpty ? ForeColor : item.ForeColor })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        SetItem(new TextItem(item.BackColor, dialog.Color, item.Font));
                }
            };
            buttonBackColor.Click += delegate
            {
                using (ColorDialog dialog = new ColorDialog { Color = item.BackColor.IsEmpty ? BackColor : item.BackColor })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        SetItem(new TextItem(dialog.Color, item.ForeColor, item.Font));
                }
            };
        }

        public event EventHandler SettingsChanged;

        /// <summary>
        /// Настроенное оформление.
        /// </summary>
        public TextItem Item
        {
            get { return item; }
        }

        public Font SettingsFont
        {
            get { return item.Font; }
        }

        public Color SettingsForeColor
        {
            get { return item.ForeColor; }
        }

        public Color SettingsBackColor
        {
            get { return item.BackColor; }
        }

        /// <summary>
        /// Показывает оформление, не поднимая SettingsChanged.
        /// </summary>
        public void Init(TextItem textItem)
        {
            item = textItem ?? TextItem.Empty;
            ShowSample();
        }

        public void Init(Color backColor, Color foreColor, Font font)
        {
            Init(new TextItem(backColor, foreColor, font));
        }

        private void SetItem(TextItem textItem)
        {
            // Init does the storing and repainting, so the event fires only once the sample
            // already shows the new values.
            Init(textItem);
            if (SettingsChanged != null)
                SettingsChanged(this, EventArgs.Empty);
        }

        private void ShowSample()
        {
            // Unset colours are drawn with the system window colours and an unset font with this
            // control's font; the stored item keeps them unset.
            sample.BackColor = item.BackColor.IsEmpty ? SystemColors.Window : item.BackColor;
            sample.ForeColor = item.ForeColor.IsEmpty ? SystemColors.WindowText : item.ForeColor;
            sample.Font = item.Font ?? Font;
        }
    }
}
