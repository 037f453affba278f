// Stand-in for the DevExpress enum DevExpress.XtraBars.Ribbon.RibbonItemStyles: how a ribbon item is drawn.
using System;

namespace DevExpress.XtraBars.Ribbon
{
    [Flags]
    public enum RibbonItemStyles { Default = 0, SmallWithText = 1 }
}
