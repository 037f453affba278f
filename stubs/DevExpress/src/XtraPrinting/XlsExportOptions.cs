// Stand-in for DevExpress.XtraPrinting.XlsExportOptions: the sheet name of a spreadsheet export.
namespace DevExpress.XtraPrinting
{
    public class XlsExportOptions
    {
        public string SheetName { get; set; } = "";
    }
}
