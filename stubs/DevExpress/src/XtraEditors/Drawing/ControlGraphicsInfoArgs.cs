// Stand-in for DevExpress.XtraEditors.Drawing.ControlGraphicsInfoArgs: what an editor painter paints, and where.
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Drawing
{
    public class ControlGraphicsInfoArgs
    {
        public ControlGraphicsInfoArgs(BaseEditViewInfo viewInfo, GraphicsCache cache, Rectangle bounds) { ViewInfo = viewInfo; Cache = cache; Bounds = bounds; }

        public BaseEditViewInfo ViewInfo { get; private set; }
        public GraphicsCache Cache { get; private set; }
        public Rectangle Bounds { get; private set; }
    }
}
