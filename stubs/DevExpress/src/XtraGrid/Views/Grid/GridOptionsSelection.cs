// Stand-in for DevExpress.XtraGrid.Views.Grid.GridOptionsSelection: whether several rows can be selected.
using DevExpress.Utils.Controls;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>
    /// Only MultiSelect goes through Set; the other selection options report no change, while
    /// DevExpress reports every one.
    /// </summary>
    public class GridOptionsSelection : BaseOptions
    {
        private bool multiSelect;

        public bool MultiSelect { get { return multiSelect; } set { Set(ref multiSelect, value); } }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
        public bool InvertSelection { get; set; }
        public bool UseIndicatorForSelection { get; set; } = true;
    }
}
