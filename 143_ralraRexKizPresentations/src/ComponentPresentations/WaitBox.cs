/*
 * Covers its parent with a transparent overlay showing one centered image and disables the rest of
 * the owning form while it is shown. Wait brings the overlay to the front and disables controls.
 * Stop hides it and re-enables them, sparing controls that were already disabled; those are
 * recorded in _keptDisabled between the two calls. Both methods return early when
 * GTINUtilsEx.IsInvokeRequired reports true, passing themselves as the action.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Presentations.BasePresentations;

namespace ralraRex.Kiz.Presentations.ComponentPresentations
{
    public class WaitBox : UserControl
    {
        private IContainer components;
        /// <summary>
        /// Must stay open while the image created by Image.FromStream is in use, so it lives as
        /// long as the control.
        /// </summary>
        private readonly MemoryStream _waitImageStream;
        private PictureBox _pictureBox;
        private Form _form;
        private HashSet<Control> _keptDisabled;

        public WaitBox()
        {
            InitializeComponent();

            BackColor = Color.Transparent;
            _waitImageStream = new MemoryStream(Convert.FromBase64String(GTINUtilsEx.GetWaitString(Kz.UI)));
            _pictureBox.Image = Image.FromStream(_waitImageStream);
            LocatePictureInCenter();
            Visible = false;
        }

        public void Wait()
        {
            // Pumps the message queue for about 333 ms, before the thread check and before the
            // overlay appears.
            DoEvents(333);
            if (GTINUtilsEx.IsInvokeRequired(Kz.UI, this, new Action(Wait))) return;
            BringToFront();
            Visible = true;
            SetEnabled(false);
        }

        public void Stop()
        {
            if (GTINUtilsEx.IsInvokeRequired(Kz.UI, this, new Action(Stop))) return;
            SendToBack();
            Visible = false;
            SetEnabled(true);
        }

        private void WaitBoxResize(object sender, EventArgs e)
        {
            LocatePictureInCenter();
        }

        private void LocatePictureInCenter()
        {
            // Example: a 200x100 box and the 32x32 picture give Left 84 and Top 34, by integer
            // division.
            _pictureBox.Left = (Width - _pictureBox.Width)/2;
            _pictureBox.Top = (Height - _pictureBox.Height)/2;
            // Limiting the Region to the child rectangles leaves only the picture as part of the
            // window, so the rest of the overlay is not drawn.
            var gp = new GraphicsPath();
            foreach (Control ctrol in Controls)
                gp.AddRectangle(new Rectangle(ctrol.Location, ctrol.Size));
            Region = new Region(gp);
        }

        private Form FindParentForm()
        {
            if (_form != null) return _form;
            Control c = Parent;
            while (c != null)
            {
                _form = c as Form;
                if (_form != null)
                    break;
                c = c.Parent;
            }
            return _form;
        }

        private void SetEnabled(bool isEnabled)
        {
            var controls = FindParentForm().Controls;
            if (!isEnabled)
            {
                // A repeated Wait returns here and keeps the set the first call recorded.
                if (_keptDisabled != null) return;
                _keptDisabled = new HashSet<Control>();
            }
            SetEnabled(isEnabled, controls);
            if (isEnabled) _keptDisabled = null;
        }

        private void SetEnabled(bool isEnabled, Control.ControlCollection controls)
        {
            foreach (Control ctrol in controls)
            {
                if (ReferenceEquals(ctrol, this)) continue;
                // Children are handled before their container. Inside a disabled container they
                // would read Enabled false and be recorded as kept disabled.
                SetEnabled(isEnabled, ctrol.Controls);
                if (_keptDisabled != null && _keptDisabled.Contains(ctrol)) continue;
                if (!isEnabled && !ctrol.Enabled)
                {
                    _keptDisabled.Add(ctrol);
                    continue;
                }
                ctrol.Enabled = isEnabled;
            }
        }

        private void DoEvents(int milliseconds)
        {
            Application.DoEvents();
            if (milliseconds < 1) return;
            int start = Environment.TickCount;
            // Integer subtraction keeps the elapsed time right across an Environment.TickCount
            // wrap.
            while (Environment.TickCount - start < milliseconds)
                Application.DoEvents();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
                _waitImageStream.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _pictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(_pictureBox)).BeginInit();
            this.SuspendLayout();
            // _pictureBox
            _pictureBox.Location = new System.Drawing.Point(0, 0);
            _pictureBox.Name = "_pictureBox";
            _pictureBox.Size = new System.Drawing.Size(32, 32);
            _pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            _pictureBox.TabIndex = 0;
            _pictureBox.TabStop = false;
            // WaitBox
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Location = new System.Drawing.Point(0, 0);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Size = new System.Drawing.Size(10, 10);
            this.Controls.Add(_pictureBox);
            this.Name = "WaitBox";
            this.Resize += new System.EventHandler(WaitBoxResize);
            ((System.ComponentModel.ISupportInitialize)(_pictureBox)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
