// Stand-in for DevExpress.Utils.FlyoutPanelButtonClickEventArgs: a button of a flyout panel was clicked.
using System;
using DevExpress.XtraEditors.ButtonPanel;

namespace DevExpress.Utils
{
    public delegate void FlyoutPanelButtonClickEventHandler(object sender, FlyoutPanelButtonClickEventArgs e);

    public class FlyoutPanelButtonClickEventArgs : EventArgs
    {
        public FlyoutPanelButtonClickEventArgs(IBaseButton button) { Button = button; }

        public IBaseButton Button { get; private set; }
    }
}
