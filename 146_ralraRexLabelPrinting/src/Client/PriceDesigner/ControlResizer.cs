/*
 * Adds a 4 by 4 black grip to a control's bottom-right corner and resizes the control as the grip
 * is dragged. The size is kept between the given minimums and the space left in the parent. During
 * a drag the grip position is computed and clamped first, and the control is then sized to that
 * position plus 4. When the control's size changes any other way, the grip is moved back to the
 * corner. Dispose disposes the grip panel.
 */
namespace ralraRex.LabelPrinting.Client.PriceDesigner
{
    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Client;

    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class ControlResizer : IDisposable {

        public event EventHandler Resize;
        public event EventHandler AfterResize;

        private Control ctrl;
        private Panel resizePoint;
        private bool bPushed = false;

        private int MinWidth;
        private int MinHeight;

        public ControlResizer(Control ctrl, int MinWidth, int MinHeight) {
            this.ctrl = ctrl;
            this.MinWidth = MinWidth;
            this.MinHeight = MinHeight;

            resizePoint = new Panel();
            resizePoint.Width = 4;
            resizePoint.Height = 4;
            resizePoint.BackColor = Color.Black;
            resizePoint.Parent = ctrl;
            resizePoint.Left = ctrl.Width - 4;
            resizePoint.Top = ctrl.Height - 4;
            resizePoint.Cursor = Cursors.SizeNWSE;
            resizePoint.MouseDown += new MouseEventHandler(resizePoint_MouseDown);
            resizePoint.MouseUp += new MouseEventHandler(resizePoint_MouseUp);
            resizePoint.MouseMove += new MouseEventHandler(resizePoint_MouseMove);
            ctrl.SizeChanged += new EventHandler(ctrl_SizeChanged);
        }

        /// <summary>
        /// Skipped during a drag, because the drag itself places the grip and sets the size.
        /// </summary>
        private void ctrl_SizeChanged(object sender, EventArgs e) {
            if (!bPushed) {
                resizePoint.Left = ctrl.Width - 4;
                resizePoint.Top = ctrl.Height - 4;    
            }
            
        }

        private void resizePoint_MouseMove(object sender, MouseEventArgs e) {
            if (bPushed) {

                // The grip moves with the pointer's offset from the grab point; for example, a
                // grip at 96 grabbed at x 2 with the pointer at x 7 moves to 101, making the
                // control 105 wide.
                int _width = resizePoint.Left + (e.X - x);
                int _height = resizePoint.Top + (e.Y - y);

                // Grip position plus 4 is the resulting control size, so the grip is floored at
                // the minimum minus 4.
                if (_width + 4 < MinWidth) {
                    _width = MinWidth - 4;
                }

                if (_height + 4 < MinHeight) {
                    _height = MinHeight - 4;
                }

                // The maximum is the room from the control's edge to the parent's far edge, and
                // exceeding it leaves the control one pixel short. This check runs after the
                // minimum, so the maximum wins when the parent is too small.
                int width = ctrl.Parent.Width - ctrl.Left;
                int height = ctrl.Parent.Height - ctrl.Top;

                if (_width + 4 > width) {
                    _width = width - 4 - 1;
                }

                if (_height + 4 > height) {
                    _height = height - 4 - 1;
                }


                resizePoint.Left = _width;
                resizePoint.Top = _height;

                ctrl.Width = resizePoint.Left + 4;
                ctrl.Height = resizePoint.Top + 4;

                ctrl.Invalidate();
            }
        }

        /// <summary>
        /// Raised on each mouse up on the grip, with the resized control as sender.
        /// </summary>
        private void resizePoint_MouseUp(object sender, MouseEventArgs e) {
            bPushed = false;
            if (this.AfterResize != null) {
                AfterResize(ctrl, EventArgs.Empty);
            }
        }

        int x, y;
        private void resizePoint_MouseDown(object sender, MouseEventArgs e) {
            bPushed = true;
            x = e.X;
            y = e.Y;
        }

        #region IDisposable Members

        public void Dispose() {
            resizePoint.Dispose();
        }

        #endregion
    }
}
