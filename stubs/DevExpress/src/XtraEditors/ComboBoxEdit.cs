// Stand-in for DevExpress.XtraEditors.ComboBoxEdit: a text editor with a drop-down list of items (a
// WinForms ListBox); EditValue is the chosen item, or the typed text.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ComboBoxEdit : PopupBaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemComboBox(); }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }

        public int SelectedIndex
        {
            get { return Properties.Items.IndexOf(EditValue); }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null; }
        }

        public object SelectedItem { get { return SelectedIndex >= 0 ? EditValue : null; } set { EditValue = value; } }

        public event EventHandler SelectedIndexChanged;

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            Properties.RaiseSelectedIndexChanged(this);
        }

        protected override object ParseText(string text)
        {
            foreach (object item in Properties.Items) if (Convert.ToString(item) == text) return item;
            return text;
        }

        protected override Control CreatePopupContent()
        {
            var list = new ListBox { IntegralHeight = false };
            foreach (object item in Properties.Items) list.Items.Add(item);
            list.Height = list.ItemHeight * Math.Max(1, Math.Min(Properties.Items.Count, Properties.DropDownRows)) + 4;
            list.SelectedIndex = SelectedIndex;
            list.Click += (s, e) => ClosePopup();
            list.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) ClosePopup(); };
            return list;
        }

        protected override void OnPopupClosed(Control content, bool accept)
        {
            var list = (ListBox)content;
            if (accept && list.SelectedIndex >= 0) EditValue = list.SelectedItem;
        }
    }
}
