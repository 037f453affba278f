// Stand-in for DevExpress.Utils.ToolTipControllerShowEventArgs: the hint about to be shown and the
// control it is for.
using System;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public delegate void ToolTipControllerBeforeShowEventHandler(object sender, ToolTipControllerShowEventArgs e);

    public class ToolTipControllerShowEventArgs : EventArgs
    {
        public ToolTipControllerShowEventArgs(Control control, object obj) { SelectedControl = control; }

        public Control SelectedControl { get; set; }
        public string ToolTip { get; set; }
        public string Title { get; set; }
        public ToolTipIconType IconType { get; set; }
        public SuperToolTip SuperTip { get; set; }
    }
}
