// Stand-in for DevExpress.XtraEditors.Controls.RadioGroupItemCollection: the options of a radio group.
using System;
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Controls
{
    public class RadioGroupItemCollection : Collection<RadioGroupItem>
    {
        internal event EventHandler CollectionChanged;

        public void AddRange(RadioGroupItem[] items) { foreach (var i in items) base.InsertItem(Count, i); OnChanged(); }

        private void OnChanged() { CollectionChanged?.Invoke(this, EventArgs.Empty); }

        protected override void InsertItem(int index, RadioGroupItem item) { base.InsertItem(index, item); OnChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
        protected override void ClearItems() { base.ClearItems(); OnChanged(); }
    }
}
