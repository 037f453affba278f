// Stand-in for DevExpress.XtraEditors.ListBoxControlHandler: the key handling of a list box control
// (Page Down, Page Up, Home, End move the selection and scroll).
using System;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class ListBoxControlHandler
    {
        private readonly ListBox list;

        internal ListBoxControlHandler(ListBox list) { this.list = list; }

        public virtual void OnKeyDown(KeyEventArgs e)
        {
            if (list.Items.Count == 0) return;
            int page = Math.Max(1, list.ClientSize.Height / Math.Max(1, list.ItemHeight));
            int index = list.SelectedIndex;
            switch (e.KeyCode)
            {
                case Keys.Next: index = Math.Min(list.Items.Count - 1, index + page); break;
                case Keys.Prior: index = Math.Max(0, index - page); break;
                case Keys.Home: index = 0; break;
                case Keys.End: index = list.Items.Count - 1; break;
                default: return;
            }
            if (list.SelectionMode != SelectionMode.None) list.SelectedIndex = index;
            list.TopIndex = Math.Max(0, index - page + 1);
            e.Handled = true;
        }
    }
}
