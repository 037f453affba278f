// Stand-in for DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo: the layout of a grid view on screen
// (its rows' bounds, indicator width and the height all rows need), read from the DataGridView.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridViewInfo
    {
        private readonly DataGridView grid;

        internal GridViewInfo(GridView view, DataGridView grid)
        {
            this.grid = grid;
            ViewRects = new GridViewRects { IndicatorWidth = grid != null && grid.RowHeadersVisible ? grid.RowHeadersWidth : 0 };
            if (grid == null) return;
            for (int i = 0; i < grid.RowCount; i++)
            {
                Rectangle r = grid.GetRowDisplayRectangle(i, false);
                if (r.Height > 0) RowsInfo.Add(new GridRowInfo { RowHandle = view.GetVisibleRowHandle(i), Bounds = r });
            }
        }

        public GridRowInfoCollection RowsInfo { get; } = new GridRowInfoCollection();
        public GridViewRects ViewRects { get; private set; }

        /// <summary>The height the view needs to show all its rows (headers and borders included).</summary>
        public int CalcRealViewHeight(Rectangle viewRect, bool min)
        {
            if (grid == null) return 0;
            int h = grid.ColumnHeadersVisible ? grid.ColumnHeadersHeight : 0;
            for (int i = 0; i < grid.RowCount; i++) h += grid.Rows[i].Height;
            h += 2;
            return System.Math.Min(h, viewRect.Height);
        }
    }
}
