// Stand-in for DevExpress.XtraGrid.Views.Grid.GridOptionsFind: the find panel of a grid view (a text box
// above the rows that keeps the rows containing its text).
using DevExpress.Utils.Controls;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsFind : BaseOptions
    {
        private bool alwaysVisible;

        public bool AlwaysVisible { get { return alwaysVisible; } set { Set(ref alwaysVisible, value); } }
        public bool AllowFindPanel { get; set; } = true;
        public bool ShowCloseButton { get; set; } = true;
        public string FindFilterColumns { get; set; } = "*";
    }
}
