// Stand-in for DevExpress.Utils.Drawing.ObjectInfoArgs: what a painter paints: bounds and a graphics cache.
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    public class ObjectInfoArgs
    {
        public Rectangle Bounds { get; set; }
        public GraphicsCache Cache { get; set; }
    }
}
