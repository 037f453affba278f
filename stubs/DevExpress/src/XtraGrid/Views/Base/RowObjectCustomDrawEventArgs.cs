// Stand-in for DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs: lets a handler paint a row
// part (a group row). The stand-in grid shows no group rows, so it is not raised.
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void RowObjectCustomDrawEventHandler(object sender, RowObjectCustomDrawEventArgs e);

    public class RowObjectCustomDrawEventArgs : EventArgs
    {
        public RowObjectCustomDrawEventArgs(GraphicsCache cache, int rowHandle, Rectangle bounds, AppearanceObject appearance, object info)
        {
            Cache = cache; RowHandle = rowHandle; Bounds = bounds; Appearance = appearance; Info = info;
        }

        public GraphicsCache Cache { get; private set; }
        public Graphics Graphics { get { return Cache.Graphics; } }
        public int RowHandle { get; private set; }
        public Rectangle Bounds { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public object Info { get; private set; }
        public bool Handled { get; set; }
    }
}
