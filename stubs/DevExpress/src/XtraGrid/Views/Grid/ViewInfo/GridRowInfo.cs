// Stand-in for DevExpress.XtraGrid.Views.Grid.ViewInfo.GridRowInfo: a row laid out on screen.
using System.Drawing;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridRowInfo
    {
        public int RowHandle { get; internal set; }
        public Rectangle Bounds { get; internal set; }
    }
}
