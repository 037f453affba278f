// Stand-in for DevExpress.XtraGrid.Views.Base.CustomDrawObjectEventArgs: lets a handler paint a part of a view.
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void CustomDrawObjectEventHandler(object sender, CustomDrawObjectEventArgs e);

    public class CustomDrawObjectEventArgs : EventArgs
    {
        public GraphicsCache Cache { get; private set; }
        public Graphics Graphics { get { return Cache.Graphics; } }
        public Rectangle Bounds { get; private set; }
        public bool Handled { get; set; }
    }
}
