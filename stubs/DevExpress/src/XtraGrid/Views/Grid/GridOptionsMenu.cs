// Stand-in for DevExpress.XtraGrid.Views.Grid.GridOptionsMenu: which built-in menus a grid view offers.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>
    /// Unlike DevExpress, this class does not derive from BaseOptions, so menu option changes
    /// report nothing.
    /// </summary>
    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
        public bool ShowAutoFilterRowItem { get; set; } = true;
        public bool ShowDateTimeGroupIntervalItems { get; set; } = true;
        public bool ShowGroupSortSummaryItems { get; set; } = true;
        public bool ShowSplitItem { get; set; } = true;
        public DefaultBoolean ShowAddNewSummaryItem { get; set; }
    }
}
