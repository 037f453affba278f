// Stand-in for DevExpress.XtraPrinting.Preview.DocumentViewerBarManager: the bars of a document viewer;
// its preview items carry out their commands on the viewer and are enabled once a document is shown.
using System;
using DevExpress.Utils;
using DevExpress.XtraBars;

namespace DevExpress.XtraPrinting.Preview
{
    public class DocumentViewerBarManager : PrintBarManager
    {
        private DocumentViewer viewer;

        public DocumentViewerBarManager() { }

        public PreviewBar PreviewBar { get; set; }
        public ImageCollectionStreamer ImageStream { get; set; }

        public DocumentViewer DocumentViewer
        {
            get { return viewer; }
            set
            {
                if (viewer != null) viewer.DocumentChanged -= Viewer_DocumentChanged;
                viewer = value;
                if (viewer != null) viewer.DocumentChanged += Viewer_DocumentChanged;
            }
        }

        private void Viewer_DocumentChanged(object sender, EventArgs e)
        {
            foreach (BarItem item in Items)
            {
                PrintingSystemCommand command = PrintPreviewCommand.Of(item);
                if (command == PrintingSystemCommand.None) continue;
                item.Enabled = true;
                if (!viewer.IsCommandVisible(command)) item.Visibility = BarItemVisibility.Never;
            }
        }
    }
}
