// Replacement for Aspose.Cells' vertical page breaks of a sheet, on NPOI: a break left of the given column.
using NPOI.SS.UserModel;

namespace Aspose.Cells
{
    public class VerticalPageBreakCollection
    {
        private readonly ISheet _sheet;

        internal VerticalPageBreakCollection(ISheet sheet)
        {
            _sheet = sheet;
        }

        public int Add(int row, int column)
        {
            if (column > 0)
                _sheet.SetColumnBreak(column - 1);
            return _sheet.ColumnBreaks.Length - 1;
        }
    }
}
