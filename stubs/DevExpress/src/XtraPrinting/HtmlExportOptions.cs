// Stand-in for DevExpress.XtraPrinting.HtmlExportOptions: how a report is written as HTML.
namespace DevExpress.XtraPrinting
{
    public class HtmlExportOptions
    {
        public HtmlExportMode ExportMode { get; set; }
        public bool EmbedImagesInHTML { get; set; }
    }
}
