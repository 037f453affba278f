// Stand-in for DevExpress.XtraGrid.Columns.OptionsColumn: whether a grid column can be edited,
// focused, sorted, moved and sized.
using DevExpress.Utils;
using DevExpress.Utils.Controls;

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn : BaseOptions
    {
        private DefaultBoolean allowSort;
        private bool allowEdit = true, readOnly, allowFocus = true, allowMove = true, allowSize = true, fixedWidth, showCaption = true;

        public bool AllowEdit { get { return allowEdit; } set { Set(ref allowEdit, value); } }
        public bool ReadOnly { get { return readOnly; } set { Set(ref readOnly, value); } }
        public bool AllowFocus { get { return allowFocus; } set { Set(ref allowFocus, value); } }
        public DefaultBoolean AllowSort { get { return allowSort; } set { Set(ref allowSort, value); } }
        public bool AllowMove { get { return allowMove; } set { Set(ref allowMove, value); } }
        public bool AllowSize { get { return allowSize; } set { Set(ref allowSize, value); } }
        public bool FixedWidth { get { return fixedWidth; } set { Set(ref fixedWidth, value); } }
        public bool ShowCaption { get { return showCaption; } set { Set(ref showCaption, value); } }
        public DefaultBoolean AllowGroup { get; set; }
        public DefaultBoolean AllowMerge { get; set; }
        public bool AllowShowHide { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool ShowInExpressionEditor { get; set; } = true;
        public bool TabStop { get; set; } = true;
    }
}
