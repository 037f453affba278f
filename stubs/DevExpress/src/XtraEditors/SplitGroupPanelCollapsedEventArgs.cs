// Stand-in for DevExpress.XtraEditors.SplitGroupPanelCollapsedEventArgs: a panel of a split container
// collapsed or expanded.
using System;

namespace DevExpress.XtraEditors
{
    public delegate void SplitGroupPanelCollapsedEventHandler(object sender, SplitGroupPanelCollapsedEventArgs e);

    public class SplitGroupPanelCollapsedEventArgs : EventArgs
    {
        public SplitGroupPanelCollapsedEventArgs(SplitGroupPanel panel, bool collapsed) { Panel = panel; Collapsed = collapsed; }

        public SplitGroupPanel Panel { get; private set; }
        public bool Collapsed { get; private set; }
    }
}
