// Stand-in for DevExpress.XtraEditors.ListBoxControl: a list box of items or data source rows; item
// templates are kept, and the items show as text.
using System.Collections.ObjectModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.TableLayout;

namespace DevExpress.XtraEditors
{
    public class ListBoxControl : BaseListBoxControl
    {
        public ListBox.ObjectCollection Items { get { return list.Items; } }

        public Collection<ItemTemplateBase> Templates { get; } = new Collection<ItemTemplateBase>();
        public bool ShowFocusRect { get; set; } = true;
    }
}
