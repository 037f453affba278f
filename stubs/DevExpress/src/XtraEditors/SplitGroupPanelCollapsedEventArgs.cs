// Stand-in for DevExpress.XtraEditors.SplitGroupPanelCollapsedEventArgs: a panel of a split container
// collapsed or expanded (its handlers read nothing from it).
using System;

namespace DevExpress.XtraEditors
{
    public delegate void SplitGroupPanelCollapsedEventHandler(object sender, SplitGroupPanelCollapsedEventArgs e);

    public class SplitGroupPanelCollapsedEventArgs : EventArgs
    {
    }
}
