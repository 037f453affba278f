// Stand-in for the DevExpress enum DevExpress.XtraPrinting.HtmlExportMode: how a report is written as HTML.
namespace DevExpress.XtraPrinting
{
    public enum HtmlExportMode { SingleFile }
}
