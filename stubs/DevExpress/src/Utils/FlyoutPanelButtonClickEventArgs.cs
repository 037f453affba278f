// Stand-in for DevExpress.Utils.FlyoutPanelButtonClickEventArgs: a button of a flyout panel was clicked
// (its handlers read nothing from it).
using System;

namespace DevExpress.Utils
{
    public delegate void FlyoutPanelButtonClickEventHandler(object sender, FlyoutPanelButtonClickEventArgs e);

    public class FlyoutPanelButtonClickEventArgs : EventArgs
    {
    }
}
