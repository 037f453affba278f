// Stand-in for DevExpress.Utils.FlyoutPanelEventArgs: a flyout panel is being shown or hidden.
using System;

namespace DevExpress.Utils
{
    public class FlyoutPanelEventArgs : EventArgs
    {
    }
}
