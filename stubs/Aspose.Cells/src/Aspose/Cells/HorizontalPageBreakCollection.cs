// Replacement for Aspose.Cells' horizontal page breaks of a sheet, on NPOI: a break above the given row.
using NPOI.SS.UserModel;

namespace Aspose.Cells
{
    public class HorizontalPageBreakCollection
    {
        private readonly ISheet _sheet;

        internal HorizontalPageBreakCollection(ISheet sheet)
        {
            _sheet = sheet;
        }

        public int Add(int row, int column)
        {
            if (row > 0)
                _sheet.SetRowBreak(row - 1);
            return _sheet.RowBreaks.Length - 1;
        }
    }
}
