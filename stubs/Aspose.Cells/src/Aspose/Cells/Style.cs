// Replacement for Aspose.Cells' Style, on NPOI: the formatting of one cell. A change (number format, font
// size) gives that cell a style like its own with the change; cells changed alike share one style.
using System;
using NPOI.SS.UserModel;

namespace Aspose.Cells
{
    public class Style
    {
        private readonly Cell _cell;

        internal Style(Cell cell)
        {
            _cell = cell;
        }

        public Font Font
        {
            get { return new Font(this); }
        }

        /// <summary>
        /// The number format, e.g. "0.00".
        /// </summary>
        public string Custom
        {
            get { return Current.GetDataFormatString(); }
            set { Change("format " + value, style => style.DataFormat = Book.CreateDataFormat().GetFormat(value)); }
        }

        internal IWorkbook Book
        {
            get { return _cell.Worksheet.Workbook.Book; }
        }

        internal ICellStyle Current
        {
            get
            {
                ICell cell = _cell.Existing;
                return cell != null ? cell.CellStyle : Book.GetCellStyleAt(0);
            }
        }

        internal void Change(string change, Action<ICellStyle> apply)
        {
            ICellStyle current = Current;
            ICellStyle changed = _cell.Worksheet.Workbook.GetStyle(current.Index + " " + change, style =>
            {
                style.CloneStyleFrom(current);
                apply(style);
            });
            _cell.GetOrCreate().CellStyle = changed;
        }
    }
}
