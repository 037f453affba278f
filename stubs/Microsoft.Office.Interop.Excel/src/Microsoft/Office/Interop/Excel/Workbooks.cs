// Stand-in for Excel's interop Workbooks.
namespace Microsoft.Office.Interop.Excel
{
    public interface Workbooks
    {
        Workbook Add(object Template);
    }
}
