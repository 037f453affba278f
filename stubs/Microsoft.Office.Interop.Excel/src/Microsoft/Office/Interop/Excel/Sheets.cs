// Stand-in for Excel's interop Sheets: the worksheets of a workbook by index (from 1) or name.
namespace Microsoft.Office.Interop.Excel
{
    public interface Sheets
    {
        object this[object Index] { get; }
    }
}
