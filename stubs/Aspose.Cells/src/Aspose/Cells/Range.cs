// Replacement for Aspose.Cells' Range: a rectangle of cells (a merged area).
namespace Aspose.Cells
{
    public class Range
    {
        internal Range(int firstRow, int firstColumn, int rowCount, int columnCount)
        {
            FirstRow = firstRow;
            FirstColumn = firstColumn;
            RowCount = rowCount;
            ColumnCount = columnCount;
        }

        public int FirstRow { get; private set; }

        public int FirstColumn { get; private set; }

        public int RowCount { get; private set; }

        public int ColumnCount { get; private set; }
    }
}
