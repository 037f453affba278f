// Part of the MouseKeyHook stand-in: the application's events, taken from its message loop by a message
// filter (so they come before any control sees them); a handled key or click goes no further.
using System;
using System.Windows.Forms;

namespace Gma.System.MouseKeyHook
{
    internal class AppEventsHook : IKeyboardMouseEvents, IMessageFilter
    {
        private const int WM_KEYDOWN = 0x100, WM_CHAR = 0x102, WM_SYSKEYDOWN = 0x104, WM_MOUSEMOVE = 0x200,
            WM_LBUTTONDOWN = 0x201, WM_RBUTTONDOWN = 0x204, WM_MBUTTONDOWN = 0x207, WM_MOUSEWHEEL = 0x20A,
            WM_XBUTTONDOWN = 0x20B;

        public AppEventsHook()
        {
            // Unlike the library, which installs Windows thread hooks, this stub adds a message
            // filter. It therefore sees only messages pumped by Application's loop, and none sent
            // straight to a window or pumped by a modal loop outside WinForms.
            Application.AddMessageFilter(this);
        }

        public event KeyEventHandler KeyDown;

        public event KeyPressEventHandler KeyPress;

        public event MouseEventHandler MouseMove;

        public event EventHandler<MouseEventExtArgs> MouseDownExt;

        public event EventHandler<MouseEventExtArgs> MouseWheelExt;

        public bool PreFilterMessage(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_KEYDOWN:
                case WM_SYSKEYDOWN:
                    var key = new KeyEventArgs((Keys)(m.WParam.ToInt64() & 0xFFFF) | Control.ModifierKeys);
                    KeyDown?.Invoke(this, key);
                    return key.Handled || key.SuppressKeyPress;
                case WM_CHAR:
                    var press = new KeyPressEventArgs((char)m.WParam.ToInt64());
                    KeyPress?.Invoke(this, press);
                    return press.Handled;
                case WM_MOUSEMOVE:
                    MouseMove?.Invoke(this, new MouseEventArgs(Control.MouseButtons, 0, Control.MousePosition.X, Control.MousePosition.Y, 0));
                    return false;
                case WM_LBUTTONDOWN:
                case WM_RBUTTONDOWN:
                case WM_MBUTTONDOWN:
                case WM_XBUTTONDOWN:
                    return Raise(MouseDownExt, Control.MouseButtons, 1, 0);
                case WM_MOUSEWHEEL:
                    return Raise(MouseWheelExt, MouseButtons.None, 0, (short)(m.WParam.ToInt64() >> 16));
                default:
                    return false;
            }
        }

        private bool Raise(EventHandler<MouseEventExtArgs> handler, MouseButtons buttons, int clicks, int delta)
        {
            var args = new MouseEventExtArgs(buttons, clicks, Control.MousePosition.X, Control.MousePosition.Y, delta);
            handler?.Invoke(this, args);
            return args.Handled;
        }

        public void Dispose()
        {
            Application.RemoveMessageFilter(this);
        }
    }
}
