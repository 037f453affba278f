// Stand-in for DevExpress.XtraPrinting.ExportOptions: the options of a report's exports.
namespace DevExpress.XtraPrinting
{
    public class ExportOptions
    {
        public XlsExportOptions Xls { get; } = new XlsExportOptions();
        public XlsExportOptions Xlsx { get; } = new XlsExportOptions();
    }
}
