// Stand-in for DevExpress.XtraEditors.ViewInfo.CheckEditViewInfo: a check box's state and place for painting.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class CheckEditViewInfo : BaseEditViewInfo
    {
        public CheckEditViewInfo(RepositoryItemCheckEdit item) : base(item) { }

        public bool Checked { get { return ((RepositoryItemCheckEdit)Item).IsChecked(EditValue); } }
    }
}
