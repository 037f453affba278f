// Stand-in for DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn: a column of a banded view, placed
// in its band by row and position.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridColumn : GridColumn
    {
        private int colVIndex = -1, rowIndex;

        public GridBand OwnerBand { get; internal set; }

        public int ColVIndex { get { return colVIndex; } set { colVIndex = value; OnChanged(); } }
        public int RowIndex { get { return rowIndex; } set { rowIndex = value; OnChanged(); } }
    }
}
