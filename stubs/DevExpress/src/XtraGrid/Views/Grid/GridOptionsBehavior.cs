// Stand-in for DevExpress.XtraGrid.Views.Grid.GridOptionsBehavior: whether a grid view can be edited.
using DevExpress.Utils;
using DevExpress.Utils.Controls;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsBehavior : BaseOptions
    {
        private bool editable = true, readOnly;

        public bool Editable { get { return editable; } set { Set(ref editable, value); } }
        public bool ReadOnly { get { return readOnly; } set { Set(ref readOnly, value); } }
        public bool AutoPopulateColumns { get; set; } = true;
        public bool AutoExpandAllGroups { get; set; }
        public bool AllowIncrementalSearch { get; set; }
        public bool KeepFocusedRowOnUpdate { get; set; } = true;
        public bool KeepGroupExpandedOnSorting { get; set; } = true;
        public DefaultBoolean AllowFixedGroups { get; set; }
        public DefaultBoolean AllowPartialGroups { get; set; }
        public DefaultBoolean AlignGroupSummaryInGroupRow { get; set; }
        public DefaultBoolean AllowAddRows { get; set; }
        public DefaultBoolean AllowDeleteRows { get; set; }
        public DefaultBoolean AllowGroupExpandAnimation { get; set; }
    }
}
