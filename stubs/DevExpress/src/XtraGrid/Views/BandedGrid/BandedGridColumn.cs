// Stand-in for DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn: a column of a banded view, placed
// in its band by row and position.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridColumn : GridColumn
    {
        private int colVIndex = -1, rowIndex;

        private GridBand ownerBand;

        /// <summary>The band that holds the column; setting it moves the column into that band.</summary>
        public GridBand OwnerBand
        {
            get { return ownerBand; }
            set
            {
                if (ownerBand == value) return;
                if (value != null) value.Columns.Add(this);
                else ownerBand.Columns.Remove(this);
            }
        }

        internal void SetOwnerBand(GridBand band) { ownerBand = band; }

        public int ColVIndex { get { return colVIndex; } set { colVIndex = value; OnChanged(); } }
        public int RowIndex { get { return rowIndex; } set { rowIndex = value; OnChanged(); } }
    }
}
