// Stand-in for MouseKeyHook's IKeyboardMouseEvents: the keyboard and mouse events a hook raises.
using System;
using System.Windows.Forms;

namespace Gma.System.MouseKeyHook
{
    public interface IKeyboardMouseEvents : IDisposable
    {
        event KeyEventHandler KeyDown;

        event KeyPressEventHandler KeyPress;

        event MouseEventHandler MouseMove;

        event EventHandler<MouseEventExtArgs> MouseDownExt;

        event EventHandler<MouseEventExtArgs> MouseWheelExt;
    }
}
