// Stand-in for the DevExpress enum DevExpress.XtraPrinting.PrintingSystemCommand: a command of the print preview.
namespace DevExpress.XtraPrinting
{
    /// <summary>
    /// This enum has fewer members than DevExpress's (no Open or Save), so its numeric values need
    /// not match.
    /// </summary>
    public enum PrintingSystemCommand { None, Background, ClosePreview, Customize, DocumentMap, EditPageHF, ExportCsv, ExportDocx, ExportFile, ExportGraphic, ExportHtm, ExportMht, ExportPdf, ExportRtf, ExportTxt, ExportXls, ExportXlsx, File, Find, HandTool, HighlightEditingFields, Magnifier, MultiplePages, PageLayout, PageLayoutContinuous, PageLayoutFacing, PageSetup, Parameters, Print, PrintDirect, Scale, SendCsv, SendDocx, SendFile, SendGraphic, SendMht, SendPdf, SendRtf, SendTxt, SendXls, SendXlsx, ShowFirstPage, ShowLastPage, ShowNextPage, ShowPrevPage, StopPageBuilding, SubmitParameters, Thumbnails, View, Watermark, ZoomIn, ZoomOut }
}
