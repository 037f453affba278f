// Stand-in for DevExpress.Utils.Drawing.GraphicsCache: the Graphics that custom-draw handlers paint on.
using System;
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    public class GraphicsCache : IDisposable
    {
        public GraphicsCache(Graphics graphics) { Graphics = graphics; }

        public Graphics Graphics { get; private set; }

        public void FillRectangle(Brush brush, Rectangle rect) { Graphics.FillRectangle(brush, rect); }

        /// <summary>Releases nothing: the Graphics belongs to the caller.</summary>
        public void Dispose() { }
    }
}
