/*
 * A ToolBarButton with its own Click event, raised by ralraRexToolBar through RaiseClick when
 * pressed.
 */
using System;
using System.Windows.Forms;

namespace ralraRex.Controls
{
    public class ralraRexToolBarButton : ToolBarButton
    {
        #region Event

        public event EventHandler Click;

        public void RaiseClick()
        {
            if (Click != null)
            {
                Click(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
