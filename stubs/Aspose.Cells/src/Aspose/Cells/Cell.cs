// Replacement for Aspose.Cells' Cell, on NPOI: one cell of a sheet. Reading a cell that doesn't exist gives
// an empty value; writing creates it. Formula is written and read with its leading '='; R1C1Formula takes
// the same text (the callers' formulas hold no cell references).
using System;
using System.Globalization;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Aspose.Cells
{
    public class Cell
    {
        private readonly Worksheet _worksheet;

        internal Cell(Worksheet worksheet, int row, int column)
        {
            _worksheet = worksheet;
            Row = row;
            Column = column;
        }

        public int Row { get; private set; }

        public int Column { get; private set; }

        internal Worksheet Worksheet
        {
            get { return _worksheet; }
        }

        internal ICell Existing
        {
            get
            {
                IRow row = _worksheet.Sheet.GetRow(Row);
                return row != null ? row.GetCell(Column) : null;
            }
        }

        /// <summary>
        /// The value as text; for a formula, its stored result.
        /// </summary>
        public string StringValue
        {
            get
            {
                ICell cell = Existing;
                if (cell == null)
                    return string.Empty;
                if (cell.CellType != CellType.Formula)
                    return new DataFormatter(CultureInfo.CurrentCulture).FormatCellValue(cell);
                switch (cell.CachedFormulaResultType)
                {
                    case CellType.String:
                        return cell.StringCellValue;
                    case CellType.Numeric:
                        return cell.NumericCellValue.ToString(CultureInfo.CurrentCulture);
                    case CellType.Boolean:
                        return cell.BooleanCellValue ? "TRUE" : "FALSE";
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// The value as a whole number: text that is no number gives 0.
        /// </summary>
        public int IntValue
        {
            get
            {
                ICell cell = Existing;
                if (cell == null)
                    return 0;
                CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
                if (type == CellType.Numeric)
                    return (int)cell.NumericCellValue;
                int value;
                if (type == CellType.String && int.TryParse(cell.StringCellValue.Trim(), NumberStyles.Integer, CultureInfo.CurrentCulture, out value))
                    return value;
                if (type == CellType.Boolean)
                    return cell.BooleanCellValue ? 1 : 0;
                return 0;
            }
        }

        public bool IsFormula
        {
            get
            {
                ICell cell = Existing;
                return cell != null && cell.CellType == CellType.Formula;
            }
        }

        public string Formula
        {
            get { return IsFormula ? "=" + Existing.CellFormula : null; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    PutValue(null);
                    return;
                }
                GetOrCreate().SetCellFormula(value.StartsWith("=") ? value.Substring(1) : value);
            }
        }

        /// <summary>
        /// Aspose.Cells reads and writes this property in R1C1 notation, while this stub passes the
        /// text through Formula unchanged in both directions, so it gives and takes the same text
        /// as Formula.
        /// </summary>
        public string R1C1Formula
        {
            get { return Formula; }
            set { Formula = value; }
        }

        public Style Style
        {
            get { return new Style(this); }
            set { GetOrCreate().CellStyle = _worksheet.Workbook.ImportStyle(value.Book, value.Current); }
        }

        public bool IsMerged
        {
            get { return FindMergedRegion() != null; }
        }

        /// <summary>
        /// The value replaces the cell's value or formula: text, a number, a flag or a date; null clears it.
        /// </summary>
        public void PutValue(object value)
        {
            ICell cell = GetOrCreate();
            if (cell.CellType == CellType.Formula || value == null)
                cell.SetCellType(CellType.Blank);
            if (value == null)
                return;
            if (value is string)
                cell.SetCellValue((string)value);
            else if (value is bool)
                cell.SetCellValue((bool)value);
            else if (value is DateTime)
                cell.SetCellValue((DateTime)value);
            else
                cell.SetCellValue(Convert.ToDouble(value, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The merged area the cell lies in, or null.
        /// </summary>
        public Range GetMergedRange()
        {
            CellRangeAddress region = FindMergedRegion();
            if (region == null)
                return null;
            return new Range(region.FirstRow, region.FirstColumn, region.LastRow - region.FirstRow + 1, region.LastColumn - region.FirstColumn + 1);
        }

        internal ICell GetOrCreate()
        {
            IRow row = _worksheet.Cells.GetOrCreateRow(Row);
            return row.GetCell(Column) ?? row.CreateCell(Column);
        }

        private CellRangeAddress FindMergedRegion()
        {
            ISheet sheet = _worksheet.Sheet;
            for (int i = 0; i < sheet.NumMergedRegions; i++)
            {
                CellRangeAddress region = sheet.GetMergedRegion(i);
                if (region.IsInRange(Row, Column))
                    return region;
            }
            return null;
        }
    }
}
