/*
 * Immutable event data for a dialog button click: the Button control that was pressed and its
 * EDialogButtons kind, both fixed at construction.
 */
using System;
using System.Windows.Forms;

namespace ralraRex.Controls.Windows
{
    /// <summary>
    /// Аргументы события нажатия кнопки диалога (DialogBase.ButtonClick): кнопка и её вид.
    /// </summary>
    public class ButtonClickEventArgs : EventArgs
    {
        private readonly Button button;
        private readonly EDialogButtons buttonType;

        public ButtonClickEventArgs(Button button, EDialogButtons buttonType)
        {
            this.button = button;
            this.buttonType = buttonType;
        }

        public Button Button
        {
            get { return button; }
        }

        /// <summary>
        /// Lets handlers branch on the button's role without comparing control references.
        /// </summary>
        public EDialogButtons ButtonType
        {
            get { return buttonType; }
        }
    }
}
