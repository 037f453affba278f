// Stand-in for DevExpress.XtraBars.Bars: the bars of a bar manager.
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars
{
    public class Bars : Collection<Bar>
    {
        private readonly BarManager manager;

        internal Bars(BarManager manager) { this.manager = manager; }

        public void AddRange(Bar[] bars) { foreach (var b in bars) Add(b); }

        protected override void InsertItem(int index, Bar item) { base.InsertItem(index, item); manager.Arrange(); }
    }
}
