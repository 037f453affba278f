// Stand-in for DevExpress.XtraBars.ItemClickEventArgs: the bar item (and its link) that was clicked.
using System;

namespace DevExpress.XtraBars
{
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }

        public BarItem Item { get; private set; }
        public BarItemLink Link { get; private set; }
    }
}
