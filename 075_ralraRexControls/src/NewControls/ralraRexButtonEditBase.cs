using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ralraRex.Controls.NewControls {

    public abstract class ralraRexButtonEditBase : ralraRexTextEdit {

        protected ralraRexButtonEditBase() {
        }

        /// <summary>
        /// Reserves space at the right of the text for the child buttons, then adds the
        /// clip-children window style.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);
            // Starts at 1 so the text keeps one pixel of gap; buttons of width 20 and 18 give 39.
            int width = 1;
            foreach (Control ctl in Controls)
                width += ctl.Width;
            // With no child controls, the gap is widened by the system's vertical scroll bar
            // width.
            if (width == 1)  width += SystemInformation.VerticalScrollBarWidth; 
            Message m = new Message();
            m.HWnd = Handle;
            m.Msg = 0xD3;
            m.WParam = (IntPtr)2;
            // The width goes into the high 16 bits of LParam, so 39 becomes 0x270000; the message
            // goes straight to WndProc instead of being posted.
            m.LParam = (IntPtr)(width << 16);
            WndProc(ref m);
            // Adds the clip-children style to the window style so the text box does not paint over
            // its buttons. Where there is no user32 (Mono on Linux) the edit goes on without it.
            try
            {
                SetWindowLongA(Handle, (int)-16, GetWindowLongA(Handle, (int)-16) | 0x2000000);
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
        }

        [DllImport("user32.dll", EntryPoint = "GetWindowLongA")]
        private static extern int GetWindowLongA(
            IntPtr hWnd,
            int nIndex);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongA")]
        private static extern int SetWindowLongA(
            IntPtr hWnd,
            int nIndex,
            int dwNewLong);


        #region InternalButton

        public class InternalButton : ralraRexButton
        {
            /// <summary>
            /// The edit that owns this button and takes focus when it is clicked.
            /// </summary>
            private ralraRexButtonEditBase parent;

            public InternalButton(ralraRexButtonEditBase parent)
            {
                this.parent = parent;
                Cursor = Cursors.Arrow;
            }

            protected override void OnClick(System.EventArgs e)
            {
                // Moves focus to the edit before click handlers run, so they see the edit as
                // focused.
                parent.Focus();
                base.OnClick(e);
            }

            protected override void WndProc(ref Message m)
            {
                // The button refuses to take focus, so the caret and keyboard input stay in the
                // edit.
                if (m.Msg == 7)//WM_SETFOCUS
                {
                    m.Result = new IntPtr(-1);
                }
                else
                {
                    base.WndProc(ref m);
                }
            }
        }

        #endregion InternalButton
    }
}
