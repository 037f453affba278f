// Stand-in for Excel's interop XlSaveAsAccessMode.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1,
        xlShared = 2,
        xlExclusive = 3,
    }
}
