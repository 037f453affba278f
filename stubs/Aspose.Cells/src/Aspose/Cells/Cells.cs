// Replacement for Aspose.Cells' Cells, on NPOI: the cells of a sheet by row and column (zero based), the
// sizes of rows and columns, merging. Enumerating gives the cells that exist, row by row, as they were when
// the enumeration began, so cells may be written meanwhile.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Aspose.Cells
{
    public class Cells : IEnumerable
    {
        private readonly Worksheet _worksheet;
        private readonly SortedSet<int> _sizedColumns = new SortedSet<int>();

        internal Cells(Worksheet worksheet)
        {
            _worksheet = worksheet;
        }

        public Cell this[int row, int column]
        {
            get { return new Cell(_worksheet, row, column); }
        }

        /// <summary>
        /// The rows that exist.
        /// </summary>
        public IEnumerable<Row> Rows
        {
            get { return ExistingRows().Select(r => new Row(r.RowNum)).ToList(); }
        }

        /// <summary>
        /// The columns whose width was set.
        /// </summary>
        public IEnumerable<Column> Columns
        {
            get { return _sizedColumns.Select(c => new Column(c)).ToList(); }
        }

        /// <summary>
        /// Width in characters of the default font.
        /// </summary>
        public void SetColumnWidth(int column, double width)
        {
            _worksheet.Sheet.SetColumnWidth(column, (int)Math.Min(Math.Round(width * 256), 255 * 256));
            _sizedColumns.Add(column);
        }

        public double GetColumnWidth(int column)
        {
            return _worksheet.Sheet.GetColumnWidth(column) / 256.0;
        }

        /// <summary>
        /// Height in points.
        /// </summary>
        public void SetRowHeight(int row, double height)
        {
            GetOrCreateRow(row).HeightInPoints = (float)height;
        }

        public double GetRowHeight(int row)
        {
            IRow sheetRow = _worksheet.Sheet.GetRow(row);
            return sheetRow != null ? sheetRow.HeightInPoints : _worksheet.Sheet.DefaultRowHeightInPoints;
        }

        public void Merge(int firstRow, int firstColumn, int totalRows, int totalColumns)
        {
            if (totalRows * totalColumns > 1)
                _worksheet.Sheet.AddMergedRegion(new CellRangeAddress(firstRow, firstRow + totalRows - 1, firstColumn, firstColumn + totalColumns - 1));
        }

        public IEnumerator GetEnumerator()
        {
            return ExistingRows()
                .SelectMany(r => r.Cells)
                .Select(c => new Cell(_worksheet, c.RowIndex, c.ColumnIndex))
                .ToList()
                .GetEnumerator();
        }

        internal IRow GetOrCreateRow(int row)
        {
            return _worksheet.Sheet.GetRow(row) ?? _worksheet.Sheet.CreateRow(row);
        }

        private List<IRow> ExistingRows()
        {
            var rows = new List<IRow>();
            IEnumerator enumerator = _worksheet.Sheet.GetRowEnumerator();
            while (enumerator.MoveNext())
                rows.Add((IRow)enumerator.Current);
            return rows;
        }
    }
}
