/*
 * A WinForms ToolBar whose buttons take their look from commands in a CommandManager, matched by
 * button text. On handle creation, each button whose text names a command gets that command's
 * tooltip and image index, and its text is cleared. The disabled image list is then passed to the
 * native toolbar. Clicks on ralraRexToolBarButton instances go to the button's own Click event;
 * other buttons use the normal ButtonClick path. AutoSize is fixed at false.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Design;

namespace ralraRex.Controls
{
    public class ralraRexToolBar : ToolBar
    {
        #region Fields and Properties

        private CommandManager _commandManager;
        private bool buttonsUpdated;

        /// <summary>
        /// TB_SETDISABLEDIMAGELIST works out to WM_USER + 54, which is 0x0436.
        /// </summary>
        private enum Messages
        {
            WM_USER = 0x0400,
            TB_SETDISABLEDIMAGELIST = (WM_USER+54),
        }
        [DllImport("User32.dll")]
        private static extern int SendMessage(IntPtr hWnd, Messages uMsg, int wParam,
                                              IntPtr lParam);

        /// <summary>
        /// The base AutoSize is turned off here because the new AutoSize property hides it and
        /// ignores writes.
        /// </summary>
        public ralraRexToolBar()
        {
            base.AutoSize = false;
            CommandManager = new StaticCommandManager();
        }

        [Browsable(false)]
        public CommandManager CommandManager
        {
            get { return _commandManager; }
            // The setter copies the manager's enabled image list and image size onto the toolbar.
            // Setting null leaves the current ones in place.
            set
            {
                _commandManager = value;
                if (_commandManager != null)
                {
                    ImageList = _commandManager.ImageEnabled;
                    ButtonSize = _commandManager.ImageEnabled.ImageSize;
                }
            }
        }

        /// <summary>
        /// Hides the base property only to attach a custom collection editor for design time.
        /// </summary>
        [Editor(typeof (ralraRexToolBarCollectionEditor), typeof (UITypeEditor)), ]
        public new ToolBar.ToolBarButtonCollection Buttons
        {
            get { return base.Buttons; }
        }
        #endregion
        #region Public Members
        /// <summary>
        /// Always reads false, and the setter does nothing.
        /// </summary>
        public new bool AutoSize
        {
            get { return false; }
            set { }
        }
        #endregion
        #region Overriden Members

        /// <summary>
        /// For each button whose text names a command, the text is replaced by that command's
        /// tooltip and image. Every button in the list must be a ralraRexToolBarButton, or the loop
        /// cast fails.
        /// </summary>
        private void UpdateButtons()
        {
            if (_commandManager != null)
            {
                foreach (ralraRexToolBarButton b in Buttons)
                {
                    ActionItem a = _commandManager[b.Text];
                    
                    if (a != null)
                    {
                        b.Text = "";
                        b.ToolTipText = a.ToolTip;
                        b.ImageIndex = a.ImageIndex;
                    }
                  
                }
                // The disabled list is passed by its native handle, so it only works once the
                // toolbar's own handle exists.
                SendMessage(this.Handle, Messages.TB_SETDISABLEDIMAGELIST, 0,
                            _commandManager.ImageDisabled.Handle);
                buttonsUpdated = true;
            }
        }

        
        /// <summary>
        /// buttonsUpdated makes the update run only once. If the manager is null, the flag stays
        /// false and the update is tried again at the next handle creation.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            if (!buttonsUpdated)
            {
                UpdateButtons();
            }
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// A ralraRexToolBarButton raises its own Click and skips the base ButtonClick; any other
        /// button goes through the base.
        /// </summary>
        protected override void OnButtonClick(ToolBarButtonClickEventArgs e)
        {
            ralraRexToolBarButton button = e.Button as ralraRexToolBarButton;
            if (button != null)
            {
                button.RaiseClick();
            }
            else
            {
                base.OnButtonClick(e);
            }
        }

        #endregion
    }
}
