// Part of the DevExpress stand-in (no DevExpress type): runs a preview bar item's command on the
// document viewer of its bar manager.
using DevExpress.XtraBars;

namespace DevExpress.XtraPrinting.Preview
{
    internal static class PrintPreviewCommand
    {
        public static PrintingSystemCommand Of(BarItem item)
        {
            if (item is PrintPreviewBarItem) return ((PrintPreviewBarItem)item).Command;
            if (item is PrintPreviewBarCheckItem) return ((PrintPreviewBarCheckItem)item).Command;
            if (item is PrintPreviewSubItem) return ((PrintPreviewSubItem)item).Command;
            return PrintingSystemCommand.None;
        }

        public static void Run(BarItem item, PrintingSystemCommand command)
        {
            var manager = item.Manager as DocumentViewerBarManager;
            if (manager != null && manager.DocumentViewer != null && command != PrintingSystemCommand.None) manager.DocumentViewer.ExecCommand(command);
        }
    }
}
