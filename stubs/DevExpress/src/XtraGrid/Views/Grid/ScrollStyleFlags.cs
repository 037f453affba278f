// Stand-in for the DevExpress enum DevExpress.XtraGrid.Views.Grid.ScrollStyleFlags: grid scrolling options.
using System;

namespace DevExpress.XtraGrid.Views.Grid
{
    [Flags]
    public enum ScrollStyleFlags { None = 0, LiveVertScroll = 1 }
}
