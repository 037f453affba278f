// Stand-in for DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo: an editor's value laid out in bounds
// for painting without a control.
using System.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class BaseEditViewInfo
    {
        public BaseEditViewInfo(RepositoryItem item) { Item = item; }

        public RepositoryItem Item { get; private set; }
        public object EditValue { get; set; }
        public Rectangle Bounds { get; set; }

        public virtual void CalcViewInfo(Graphics g) { }
    }
}
