// Stand-in for DevExpress.XtraEditors.Drawing.CheckEditPainter: paints a check box with its caption
// (WinForms CheckBoxRenderer).
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Drawing
{
    public class CheckEditPainter : BaseEditPainter
    {
        public override void Draw(ControlGraphicsInfoArgs info)
        {
            var vi = (CheckEditViewInfo)info.ViewInfo;
            Rectangle r = info.Bounds;
            Size box = CheckBoxRenderer.GetGlyphSize(info.Cache.Graphics, CheckBoxState.UncheckedNormal);
            string caption = ((RepositoryItemCheckEdit)vi.Item).Caption;
            int x = caption.Length > 0 ? r.X + 2 : r.X + (r.Width - box.Width) / 2;
            // Only the checked and unchecked normal glyphs are drawn, while the DevExpress painter
            // also draws the grayed, hot and disabled states.
            CheckBoxRenderer.DrawCheckBox(info.Cache.Graphics, new Point(x, r.Y + (r.Height - box.Height) / 2),
                vi.Checked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
            if (caption.Length > 0)
                TextRenderer.DrawText(info.Cache.Graphics, caption, Control.DefaultFont, new Rectangle(x + box.Width + 2, r.Y, r.Right - x - box.Width - 2, r.Height),
                    SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }
    }
}
