// Stand-in for DevExpress.XtraBars.Ribbon.RibbonPageGroupCollection: the groups of a ribbon page.
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPageGroupCollection : Collection<RibbonPageGroup>
    {
        private readonly RibbonPage page;

        internal RibbonPageGroupCollection(RibbonPage page) { this.page = page; }

        public void AddRange(RibbonPageGroup[] groups) { foreach (var g in groups) Add(g); }

        protected override void InsertItem(int index, RibbonPageGroup item) { base.InsertItem(index, item); item.Page = page; page.OnChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); page.OnChanged(); }
    }
}
