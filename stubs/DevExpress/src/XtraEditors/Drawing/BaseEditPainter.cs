// Stand-in for DevExpress.XtraEditors.Drawing.BaseEditPainter: paints an editor's value without a control.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Drawing
{
    public class BaseEditPainter
    {
        public virtual void Draw(ControlGraphicsInfoArgs info)
        {
            TextRenderer.DrawText(info.Cache.Graphics, info.ViewInfo.Item.GetDisplayText(info.ViewInfo.EditValue), Control.DefaultFont, info.Bounds, System.Drawing.SystemColors.ControlText);
        }
    }
}
