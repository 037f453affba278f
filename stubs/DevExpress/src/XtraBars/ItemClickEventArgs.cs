// Stand-in for DevExpress.XtraBars.ItemClickEventArgs: the arguments of a click on a bar item (its
// handlers read nothing from them).
using System;

namespace DevExpress.XtraBars
{
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
    }
}
