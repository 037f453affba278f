// Stand-in for DevExpress.XtraBars.LinksInfo: the links of a bar or menu as the designer stores them.
using System;
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars
{
    public class LinksInfo : Collection<LinkPersistInfo>
    {
        internal event EventHandler CollectionChanged;

        public void AddRange(LinkPersistInfo[] links) { foreach (var l in links) base.InsertItem(Count, l); CollectionChanged?.Invoke(this, EventArgs.Empty); }

        protected override void InsertItem(int index, LinkPersistInfo item) { base.InsertItem(index, item); CollectionChanged?.Invoke(this, EventArgs.Empty); }
    }
}
