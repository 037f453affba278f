/*
 * Edits a color option through a button that opens a ColorDialog and shows the chosen color as its
 * background. The option value holds the ARGB integer as text, and the display value holds the
 * HTML form. SetColor keeps the field and the button in step, and every load or pick goes through
 * it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.BusinessObjects;

namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Выбор цвета. Значение хранится как число ARGB; пустое значение - цвет не задан.
    /// </summary>
    public class UCSysOptionColor : UserControl, ISysOptionEditor
    {
        private Button btnColor;
        private Color color = Color.Empty;

        public UCSysOptionColor()
        {
            btnColor = new Button { Location = new Point(3, 3), Size = new Size(120, 23), Text = "Цвет...", Name = "btnColor" };
            btnColor.Click += (s, e) =>
            {
                using (var dlg = new ColorDialog { Color = color })
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                        SetColor(dlg.Color);
                }
            };
            Controls.Add(btnColor);
            Name = "UCSysOptionColor";
            Size = new Size(200, 30);
        }

        public UserControl Control { get { return this; } }

        public Exception ValidateValues()
        {
            return null;
        }

        public void Object2Control(SYS_OPTION item)
        {
            int argb;
            // Text that is not an integer, including an empty value, means no color; for example,
            // "-65536" loads as opaque red.
            SetColor(int.TryParse(item.VALUE, out argb) ? Color.FromArgb(argb) : Color.Empty);
        }

        public void Control2Object(SYS_OPTION item)
        {
            // An empty color writes empty strings to both fields. Otherwise opaque red, for
            // example, gives VALUE "-65536" and DISPLAY_VALUE "#FF0000".
            item.VALUE = color.IsEmpty ? string.Empty : color.ToArgb().ToString();
            item.DISPLAY_VALUE = color.IsEmpty ? string.Empty : ColorTranslator.ToHtml(color);
        }

        private void SetColor(Color value)
        {
            color = value;
            // The button forces alpha to 255 so a transparent color still shows, while the stored
            // color keeps its own alpha.
            btnColor.BackColor = value.IsEmpty ? SystemColors.Control : Color.FromArgb(255, value);
        }
    }
}
