// Stand-in for DevExpress.XtraEditors.Controls.ButtonPressedEventArgs: which editor button was pressed.
using System;

namespace DevExpress.XtraEditors.Controls
{
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }

        public EditorButton Button { get; private set; }
    }
}
