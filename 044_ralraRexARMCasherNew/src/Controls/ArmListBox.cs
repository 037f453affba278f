/*
 * Draws list items itself so long texts wrap over several lines. Each item's height is measured
 * from its wrapped text, then the row is painted with a selection or alternating background, and
 * the text is laid out with the same margins.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Controls
{
    /// <summary>
    /// Список сообщений кассира (скидки, заказчик чека): при DrawMode.OwnerDrawVariable длинные
    /// строки переносятся по словам, строки чередуют фон.
    /// </summary>
    public class ArmListBox : ListBox
    {
        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            base.OnMeasureItem(e);
            if (e.Index < 0 || e.Index >= Items.Count)
                return;
            // The measuring width leaves 2 pixels on each side, matching the Rectangle.Inflate(-2,
            // -1) used when drawing, and never drops below 20.
            int width = Math.Max(20, ClientSize.Width - 4);
            Size size = TextRenderer.MeasureText(e.Graphics, GetItemText(Items[e.Index]), Font,
                new Size(width, int.MaxValue), TextFormatFlags.WordBreak);
            // Height stays between ItemHeight and 255; the extra 2 pixels cover the 1-pixel top
            // and bottom margins.
            e.ItemHeight = Math.Min(255, Math.Max(ItemHeight, size.Height + 2));
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= Items.Count)
            {
                base.OnDrawItem(e);
                return;
            }
            bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
            // Even rows keep BackColor, and odd rows get a lightened control colour.
            Color back = selected ? SystemColors.Highlight : (e.Index % 2 == 0 ? BackColor : ControlPaint.Light(SystemColors.Control, 0.5f));
            using (SolidBrush brush = new SolidBrush(back))
                e.Graphics.FillRectangle(brush, e.Bounds);
            TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), Font, Rectangle.Inflate(e.Bounds, -2, -1),
                selected ? SystemColors.HighlightText : ForeColor, TextFormatFlags.WordBreak | TextFormatFlags.Left);
            e.DrawFocusRectangle();
        }
    }
}
