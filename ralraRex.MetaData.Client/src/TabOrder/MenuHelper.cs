/*
 * Measures and paints one owner-drawn MenuItem on a given Graphics. A caller creates a helper for
 * the item, uses CalcHeight and CalcWidth while measuring, and uses DrawBackground, DrawSeperator
 * or DrawMenu while drawing, all with the system menu font and colours. An item whose text is "-"
 * is treated as a separator.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.MetaData.TabOrder
{
    /// <summary>
    /// Размеры и рисование пункта меню с собственной отрисовкой (OwnerDraw).
    /// </summary>
    public class MenuHelper
    {
        /// <summary>
        /// Left margin kept for the check mark; the text and the separator line start here.
        /// </summary>
        private const int TextLeft = 24;
        private const int SeparatorHeight = 7;
        private readonly MenuItem item;
        /// <summary>
        /// The Graphics used for both measuring and drawing. It is not disposed here.
        /// </summary>
        private readonly Graphics graphics;

        /// <param name="owner">Компонент, который рисует меню.</param>
        public MenuHelper(MenuItem item, Graphics graphics, object owner)
        {
            this.item = item;
            this.graphics = graphics;
        }

        public bool IsSeperator()
        {
            return item.Text == "-";
        }

        /// <summary>
        /// The caption, plus a tab and the shortcut text when the shortcut is shown. The tab stop
        /// set in DrawMenu then places the shortcut in its own column.
        /// </summary>
        private string Text
        {
            get
            {
                string text = item.Text;
                if (item.ShowShortcut && item.Shortcut != Shortcut.None)
                    text += "\t" + TypeDescriptorShortcut(item.Shortcut);
                return text;
            }
        }

        private static string TypeDescriptorShortcut(Shortcut shortcut)
        {
            // Shortcut values are Keys combinations, so after the cast KeysConverter can name
            // them.
            return new KeysConverter().ConvertToString((Keys)shortcut);
        }

        public int CalcHeight()
        {
            if (IsSeperator())
                return SeparatorHeight;
            // Height comes from the caption alone, without the shortcut, plus 6 pixels. Separators
            // are always SeparatorHeight high.
            return (int)graphics.MeasureString(item.Text, SystemFonts.MenuFont).Height + 6;
        }

        public int CalcWidth()
        {
            // Width is TextLeft plus the measured caption with its shortcut, plus 16 pixels on the
            // right.
            return TextLeft + (int)graphics.MeasureString(Text, SystemFonts.MenuFont).Width + 16;
        }

        public void DrawBackground(Rectangle bounds, bool selected)
        {
            // A disabled item keeps the menu colour even when it is selected.
            Color color = selected && item.Enabled ? SystemColors.Highlight : SystemColors.Menu;
            using (Brush brush = new SolidBrush(color))
                graphics.FillRectangle(brush, bounds);
        }

        public void DrawSeperator(Rectangle bounds)
        {
            // The line runs across the vertical middle, from the text column to 2 pixels before
            // the right edge.
            int y = bounds.Top + bounds.Height / 2;
            graphics.DrawLine(SystemPens.ControlDark, bounds.Left + TextLeft, y, bounds.Right - 2, y);
        }

        public void DrawMenu(Rectangle bounds, bool selected)
        {
            // A disabled item is grey even when selected; otherwise selection picks the highlight
            // text colour.
            Color color = !item.Enabled ? SystemColors.GrayText : selected ? SystemColors.HighlightText : SystemColors.MenuText;
            using (Brush brush = new SolidBrush(color))
            using (StringFormat format = new StringFormat())
            {
                // An ampersand in the caption is drawn as an underline under the following letter.
                format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
                // The shortcut after the tab starts 60 pixels to the right of the text start.
                format.SetTabStops(0, new float[] { 60 });
                Rectangle textBounds = new Rectangle(bounds.Left + TextLeft, bounds.Top + 3, bounds.Width - TextLeft, bounds.Height - 3);
                graphics.DrawString(Text, SystemFonts.MenuFont, brush, textBounds, format);
                // The check mark is drawn in the left margin only for checked items.
                if (item.Checked)
                    graphics.DrawString("✓", SystemFonts.MenuFont, brush, bounds.Left + 6, bounds.Top + 3);
            }
        }
    }
}
