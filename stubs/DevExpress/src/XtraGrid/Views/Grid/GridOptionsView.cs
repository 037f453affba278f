// Stand-in for DevExpress.XtraGrid.Views.Grid.GridOptionsView: what a grid view shows (headers, row
// indicator, grid lines, caption, column auto width); the grid applies them.
using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>
    /// Only the eight field-backed options go through Set. ShowGroupPanel and the options after it
    /// are plain auto-properties that report no change, and nothing shown reads them, while
    /// DevExpress reports and applies every view option.
    /// </summary>
    public class GridOptionsView : BaseOptions
    {
        private DefaultBoolean showHorizontalLines, showVerticalLines;
        private bool showColumnHeaders = true, showIndicator = true,
            columnAutoWidth = true, rowAutoHeight, showViewCaption, enableAppearanceEvenRow;

        public bool ShowColumnHeaders { get { return showColumnHeaders; } set { Set(ref showColumnHeaders, value); } }
        public bool ShowIndicator { get { return showIndicator; } set { Set(ref showIndicator, value); } }
        public DefaultBoolean ShowHorizontalLines { get { return showHorizontalLines; } set { Set(ref showHorizontalLines, value); } }
        public DefaultBoolean ShowVerticalLines { get { return showVerticalLines; } set { Set(ref showVerticalLines, value); } }
        public bool ColumnAutoWidth { get { return columnAutoWidth; } set { Set(ref columnAutoWidth, value); } }
        public bool RowAutoHeight { get { return rowAutoHeight; } set { Set(ref rowAutoHeight, value); } }
        public bool ShowViewCaption { get { return showViewCaption; } set { Set(ref showViewCaption, value); } }
        public bool EnableAppearanceEvenRow { get { return enableAppearanceEvenRow; } set { Set(ref enableAppearanceEvenRow, value); } }
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowFooter { get; set; }
        public bool ShowDetailButtons { get; set; } = true;
        public bool ShowGroupExpandCollapseButtons { get; set; } = true;
        public DefaultBoolean ColumnHeaderAutoHeight { get; set; }
        public bool AllowHtmlDrawGroups { get; set; }
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public GroupFooterShowMode GroupFooterShowMode { get; set; }
    }
}
