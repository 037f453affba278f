// Stand-in for DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventArgs: lets a handler paint a
// column header; Handled means the handler painted it.
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid
{
    public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);

    public class ColumnHeaderCustomDrawEventArgs : EventArgs
    {
        public ColumnHeaderCustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, GridColumn column, AppearanceObject appearance)
        {
            Cache = cache; Bounds = bounds; Column = column;
            Info = new HeaderObjectInfoArgs { Bounds = bounds, Cache = cache, Caption = column.GetCaption(), Appearance = appearance };
            Info.InnerElements.Add(column.SortOrder);
        }

        public GraphicsCache Cache { get; private set; }
        public Graphics Graphics { get { return Cache.Graphics; } }
        public Rectangle Bounds { get; private set; }
        public GridColumn Column { get; private set; }
        public bool Handled { get; set; }
        public HeaderObjectInfoArgs Info { get; private set; }
        /// <summary>
        /// Painter is a fresh ObjectPainter in this stub, unlike DevExpress, where it is the view's
        /// column header painter.
        /// </summary>
        public ObjectPainter Painter { get; } = new ObjectPainter();
    }
}
