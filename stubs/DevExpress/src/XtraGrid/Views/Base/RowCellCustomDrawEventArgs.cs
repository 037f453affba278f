// Stand-in for DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs: lets a handler paint a cell, or
// change its text and colours; Handled means the handler painted it.
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public RowCellCustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, int rowHandle, GridColumn column, string displayText)
        {
            Cache = cache; Bounds = bounds; Appearance = appearance; RowHandle = rowHandle; Column = column; DisplayText = displayText;
            // Cell is always a new, empty GridCellInfo in this stub, unlike DevExpress, where it
            // holds the view info of the cell being painted.
            Cell = new GridCellInfo();
            appearance.Changed += (s, e) => AppearanceChanged = true;
        }

        public GraphicsCache Cache { get; private set; }
        public Graphics Graphics { get { return Cache.Graphics; } }
        public Rectangle Bounds { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public string DisplayText { get; set; }
        public bool Handled { get; set; }
        public object Cell { get; private set; }

        internal bool AppearanceChanged { get; private set; }
    }
}
