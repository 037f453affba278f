// Stand-in for DevExpress.XtraBars.BarDockControls: the dock controls of a bar manager.
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars
{
    public class BarDockControls : Collection<BarDockControl>
    {
        private readonly BarManager manager;

        internal BarDockControls(BarManager manager) { this.manager = manager; }

        protected override void InsertItem(int index, BarDockControl item) { base.InsertItem(index, item); item.Manager = manager; manager.Arrange(); }
    }
}
