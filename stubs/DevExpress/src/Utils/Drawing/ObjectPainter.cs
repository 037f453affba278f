// Stand-in for DevExpress.Utils.Drawing.ObjectPainter: paints a column header (background, border and caption).
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Drawing
{
    public class ObjectPainter
    {
        public virtual void DrawObject(ObjectInfoArgs e)
        {
            Graphics g = e.Cache.Graphics;
            Rectangle r = e.Bounds;
            var header = e as HeaderObjectInfoArgs;
            Color back = header != null && header.AllowColoring && !header.Appearance.BackColor.IsEmpty ? header.Appearance.BackColor : SystemColors.Control;
            using (var brush = new SolidBrush(back)) g.FillRectangle(brush, r);
            ControlPaint.DrawBorder(g, r, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            if (header != null && header.InnerElements.Count > 0)
                TextRenderer.DrawText(g, header.Caption, header.Appearance.Font, r, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis);
        }
    }
}
