// Stand-in for DevExpress.XtraBars.BarItems: the items of a bar manager or ribbon.
using System.Collections.ObjectModel;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
    public class BarItems : Collection<BarItem>
    {
        private readonly BarManager manager;
        private readonly RibbonControl ribbon;

        internal BarItems(BarManager manager, RibbonControl ribbon) { this.manager = manager; this.ribbon = ribbon; }

        public void AddRange(BarItem[] items) { foreach (var i in items) Add(i); }

        protected override void InsertItem(int index, BarItem item)
        {
            base.InsertItem(index, item);
            if (manager != null) item.Manager = manager;
            if (ribbon != null) item.Ribbon = ribbon;
        }
    }
}
