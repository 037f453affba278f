// Stand-in for DevExpress.XtraBars.BarItemLinkCollection: the items shown in a bar, menu or ribbon group.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars
{
    public class BarItemLinkCollection : Collection<BarItemLink>
    {
        internal event EventHandler CollectionChanged;

        public BarItemLink Add(BarItem item) { return Add(item, false); }

        public BarItemLink Add(BarItem item, bool beginGroup, string keyTip, string dropDownKeyTip, bool visible)
        {
            // The keyTip and dropDownKeyTip arguments are ignored in this stub, while DevExpress
            // stores them on the new link's KeyTip and DropDownKeyTip.
            BarItemLink link = Add(item, beginGroup);
            link.Visible = visible;
            return link;
        }

        public BarItemLink Add(BarItem item, bool beginGroup)
        {
            var link = new BarItemLink(item, beginGroup);
            Add(link);
            return link;
        }

        /// <summary>These links followed by those kept as persist info (as the designer stores them).</summary>
        internal IEnumerable<BarItemLink> Including(LinksInfo info)
        {
            foreach (BarItemLink l in this) yield return l;
            foreach (LinkPersistInfo p in info) if (p.Item != null) yield return new BarItemLink(p.Item, p.BeginGroup);
        }

        private void OnChanged() { CollectionChanged?.Invoke(this, EventArgs.Empty); }

        protected override void InsertItem(int index, BarItemLink item) { base.InsertItem(index, item); OnChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
        protected override void ClearItems() { base.ClearItems(); OnChanged(); }
    }
}
