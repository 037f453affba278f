// Stand-in for DevExpress.XtraGrid.Views.Grid.GridOptionsCustomization: what the user may change in a grid view.
using DevExpress.Utils;
using DevExpress.Utils.Controls;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>
    /// Only AllowSort and AllowColumnResizing go through Set; the other options are plain
    /// auto-properties that report no change, while DevExpress reports every option change.
    /// </summary>
    public class GridOptionsCustomization : BaseOptions
    {
        private bool allowSort = true, allowColumnResizing = true;

        public bool AllowSort { get { return allowSort; } set { Set(ref allowSort, value); } }
        public bool AllowColumnResizing { get { return allowColumnResizing; } set { Set(ref allowColumnResizing, value); } }
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
        public bool AllowBandMoving { get; set; } = true;
        public DefaultBoolean AllowMergedGrouping { get; set; }
    }
}
