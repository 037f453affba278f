// Stand-in for DevExpress.XtraEditors.PopupContainerEdit: an editor whose drop-down shows a
// PopupContainerControl of the form.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class PopupContainerEdit : PopupBaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemPopupContainerEdit(); }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemPopupContainerEdit Properties { get { return (RepositoryItemPopupContainerEdit)base.Properties; } }

        protected override Control CreatePopupContent()
        {
            PopupContainerControl panel = Properties.PopupControl;
            if (panel == null) return null;
            if (panel.Parent != null) panel.Parent.Controls.Remove(panel);
            panel.Visible = true;
            return panel;
        }
    }
}
