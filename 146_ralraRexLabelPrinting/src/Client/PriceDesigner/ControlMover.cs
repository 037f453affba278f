/*
 * Lets the user drag a control with the mouse inside its parent. Mouse down records the grab point
 * in the control's own coordinates. Each move while the button is held shifts the control by the
 * pointer's offset from that point, clamped to the parent's size. Mouse up clears the pressed flag
 * and raises AfterMoving. Dispose detaches the three mouse handlers.
 */
namespace ralraRex.LabelPrinting.Client.PriceDesigner
{
    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Client;

    using System;
    using System.Windows.Forms;

    public class ControlMover : IDisposable
    {
        public event EventHandler AfterMoving;

        private Control ctrl;
        private bool bPushed = false;
        
        public ControlMover(Control ctrl) {
            this.ctrl = ctrl;
            ctrl.MouseDown += new System.Windows.Forms.MouseEventHandler(ctrl_MouseDown);
            ctrl.MouseMove += new System.Windows.Forms.MouseEventHandler(ctrl_MouseMove);
            ctrl.MouseUp += new System.Windows.Forms.MouseEventHandler(ctrl_MouseUp);
        }

        /// <summary>
        /// Raised on every mouse up, even for a click without movement, with the moved control as
        /// sender.
        /// </summary>
        private void ctrl_MouseUp(object sender, MouseEventArgs e) {
            bPushed = false;
            if (this.AfterMoving != null) {
                AfterMoving(ctrl, EventArgs.Empty);
            }
           
        }

        private void ctrl_MouseMove(object sender, MouseEventArgs e) {
            if (bPushed){
                // Because e.X is relative to the control, which moves with the pointer, the offset
                // from the grab point is the drag step; for example, grabbed at x 10 with the
                // pointer now at 15 moves the control right by 5.
                int _left = ctrl.Left + (e.X - x);
                int _top = ctrl.Top + (e.Y - y);

                if (_left >= 0) {
                    // A position past the parent's width minus the control's width is pulled to
                    // one less than that limit, and a negative position snaps to 0; for example,
                    // with a parent width of 200 and a control width of 50, a request of 180 gives
                    // 149.
                    if (_left > ctrl.Parent.Width - ctrl.Width) {
                        _left = ctrl.Parent.Width - ctrl.Width - 1;
                    } 
                    ctrl.Left = _left;
                } else {
                    ctrl.Left = 0;
                }

                if (_top >= 0) {
                    if (_top > ctrl.Parent.Height - ctrl.Height) {
                        _top = ctrl.Parent.Height - ctrl.Height - 1;
                    }
                    ctrl.Top = _top;
                } else {
                    ctrl.Top = 0;
                }
            }
        }

        int x, y;
        private void ctrl_MouseDown(object sender, MouseEventArgs e) {
            bPushed = true;
            x = e.X;
            y = e.Y;
        }

        #region IDisposable Members

        public void Dispose() {
            // Removing a newly created delegate works because delegates compare equal by target
            // and method.
            ctrl.MouseDown -= new System.Windows.Forms.MouseEventHandler(ctrl_MouseDown);
            ctrl.MouseMove -= new System.Windows.Forms.MouseEventHandler(ctrl_MouseMove);
            ctrl.MouseUp -= new System.Windows.Forms.MouseEventHandler(ctrl_MouseUp);

        }

        #endregion
    }
}
