// Stand-in for DevExpress.XtraBars.Ribbon.RibbonPageCollection: the pages of a ribbon.
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPageCollection : Collection<RibbonPage>
    {
        private readonly RibbonControl ribbon;

        internal RibbonPageCollection(RibbonControl ribbon) { this.ribbon = ribbon; }

        public void AddRange(RibbonPage[] pages) { foreach (var p in pages) Add(p); }

        protected override void InsertItem(int index, RibbonPage item) { base.InsertItem(index, item); item.Ribbon = ribbon; ribbon.Rebuild(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); ribbon.Rebuild(); }
    }
}
