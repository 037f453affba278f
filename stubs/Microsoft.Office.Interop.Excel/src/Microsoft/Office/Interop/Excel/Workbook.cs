// Stand-in for Excel's interop Workbook.
namespace Microsoft.Office.Interop.Excel
{
    public interface Workbook
    {
        Sheets Sheets { get; }

        /// <summary>
        /// Unlike Excel's interop, all arguments are required.
        /// </summary>
        void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
            object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru,
            object TextCodepage, object TextVisualLayout, object Local);

        void Close(object SaveChanges);
    }
}
