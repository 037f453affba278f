// Stand-in for MouseKeyHook's MouseEventExtArgs: a mouse event that a handler can mark as handled.
using System.Windows.Forms;

namespace Gma.System.MouseKeyHook
{
    public class MouseEventExtArgs : MouseEventArgs
    {
        public MouseEventExtArgs(MouseButtons buttons, int clicks, int x, int y, int delta)
            : base(buttons, clicks, x, y, delta)
        {
        }

        public bool Handled { get; set; }
    }
}
