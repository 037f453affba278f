// Stand-in for DevExpress.XtraEditors.Controls.ComboBoxItemCollection: the items of a ComboBoxEdit.
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Controls
{
    public class ComboBoxItemCollection : Collection<object>
    {
        public void AddRange(object[] items) { foreach (var i in items) Add(i); }
    }
}
