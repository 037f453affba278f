/*
 * Measures and paints one owner-drawn menu item from its ActionItem, using the Graphics passed in
 * for both. CalcHeight and CalcWidth answer the measure request, and DrawMenu or DrawSeperator
 * paint the item. Measuring and drawing share one layout: an icon column, text starting at
 * TextLeft, and the shortcut right-aligned in the same text area.
 */
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Controls;

namespace ralraRex.CommonEx.Msg
{
    /// <summary>
    /// Размеры и рисование пункта меню с собственной отрисовкой по его команде (ActionItem):
    /// значок из ImageList, текст команды, клавиша быстрого вызова справа.
    /// </summary>
    public class MenuHelperEx
    {
        private const int LeftMargin = 4;
        private const int RightMargin = 6;
        private const int ShortcutMargin = 20;
        private const int SeparatorHeight = 8;
        private readonly MenuItem item;
        private readonly ActionItem info;
        private readonly Graphics graphics;
        private readonly ImageList imageList;

        public MenuHelperEx(MenuItem item, ActionItem info, Graphics graphics, ImageList imageList)
        {
            this.item = item;
            this.info = info;
            this.graphics = graphics;
            this.imageList = imageList;
        }

        private Size IconSize
        {
            // Without an ImageList, the system small-icon size still reserves the icon column, so
            // text lines up either way.
            get { return imageList == null ? SystemInformation.SmallIconSize : imageList.ImageSize; }
        }

        private int TextLeft
        {
            // The icon column plus padding on both sides; with a 16-pixel icon this is 4 + 16 + 6
            // + 4 = 30 pixels.
            get { return LeftMargin + IconSize.Width + RightMargin + LeftMargin; }
        }

        private string ShortcutText
        {
            // KeysConverter turns the key combination into display text. Keys.None gives an empty
            // string, which the width and draw code treat as no shortcut.
            get { return info.ShortKey == Keys.None ? string.Empty : new KeysConverter().ConvertToString(info.ShortKey); }
        }

        public bool IsSeperator()
        {
            // The separator test uses the MenuItem's own text, while measuring and drawing use the
            // ActionItem text.
            return item.Text == "-";
        }

        public int CalcHeight()
        {
            if (IsSeperator())
                return SeparatorHeight;
            int textHeight = (int)graphics.MeasureString(info.Text, SystemInformation.MenuFont).Height;
            // The taller of text and icon, plus 4 pixels; for 13-pixel text and a 16-pixel icon
            // this gives 20.
            return System.Math.Max(textHeight, IconSize.Height) + 4;
        }

        public int CalcWidth()
        {
            // Example with a 16-pixel icon, text 60 wide and a shortcut 30 wide: 30 + 60 + 20 + 30
            // + 6 = 146 pixels.
            int width = TextLeft + (int)graphics.MeasureString(info.Text, SystemInformation.MenuFont).Width;
            if (ShortcutText.Length > 0)
                width += ShortcutMargin + (int)graphics.MeasureString(ShortcutText, SystemInformation.MenuFont).Width;
            return width + RightMargin;
        }

        public void DrawSeperator(Rectangle bounds)
        {
            int y = bounds.Top + bounds.Height / 2;
            // The line starts at the text column rather than the item's left edge and sits at the
            // vertical middle.
            graphics.DrawLine(SystemPens.ControlDark, bounds.Left + TextLeft, y, bounds.Right - RightMargin, y);
        }

        public void DrawMenu(Rectangle bounds, bool selected)
        {
            // A negative or out-of-range ImageIndex draws no icon. A checked item without an icon
            // gets a tick glyph in the icon column instead.
            if (imageList != null && info.ImageIndex >= 0 && info.ImageIndex < imageList.Images.Count)
            {
                Point location = new Point(bounds.Left + LeftMargin, bounds.Top + (bounds.Height - IconSize.Height) / 2);
                if (item.Enabled)
                    graphics.DrawImage(imageList.Images[info.ImageIndex], location);
                else
                    ControlPaint.DrawImageDisabled(graphics, imageList.Images[info.ImageIndex], location.X, location.Y, SystemColors.Menu);
            }
            else if (item.Checked)
            {
                graphics.DrawString("✓", SystemInformation.MenuFont, SystemBrushes.MenuText, bounds.Left + LeftMargin, bounds.Top + 2);
            }

            Color color = item.Enabled ? SystemColors.MenuText : SystemColors.GrayText;
            using (Brush brush = new SolidBrush(color))
            using (StringFormat format = new StringFormat())
            {
                // Show renders an ampersand in the text as an underlined access key.
                format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
                format.LineAlignment = StringAlignment.Center;
                Rectangle textBounds = new Rectangle(bounds.Left + TextLeft, bounds.Top, bounds.Width - TextLeft - RightMargin, bounds.Height);
                graphics.DrawString(info.Text, SystemInformation.MenuFont, brush, textBounds, format);
                if (ShortcutText.Length > 0)
                {
                    // The shortcut reuses the text rectangle and format with far alignment, so it
                    // lands at the right edge on the same line.
                    format.Alignment = StringAlignment.Far;
                    graphics.DrawString(ShortcutText, SystemInformation.MenuFont, brush, textBounds, format);
                }
            }
        }
    }
}
