// Stand-in for DevExpress.XtraGrid.Views.Grid.GridOptionsClipboard: clipboard options of a grid view.
using DevExpress.Export;
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsClipboard
    {
        public DefaultBoolean AllowCopy { get; set; }
        public DefaultBoolean CopyColumnHeaders { get; set; }
        public PasteMode PasteMode { get; set; }
    }
}
