// Stand-in for DevExpress.XtraGrid.Views.Grid.GridOptionsFilter: the filter options of a grid view.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>
    /// Unlike DevExpress, this class does not derive from BaseOptions, so its options report no
    /// changes.
    /// </summary>
    public class GridOptionsFilter
    {
        public bool AllowFilterEditor { get; set; } = true;
        public bool AllowMRUFilterList { get; set; } = true;
        public bool AllowColumnMRUFilterList { get; set; } = true;
        public bool AllowFilterIncrementalSearch { get; set; } = true;
        public bool AllowMultiSelectInCheckedFilterPopup { get; set; } = true;
        public DefaultBoolean AllowAutoFilterConditionChange { get; set; }
        public bool FilterEditorUseMenuForOperandsAndOperators { get; set; } = true;
        public bool ShowAllTableValuesInCheckedFilterPopup { get; set; } = true;
    }
}
