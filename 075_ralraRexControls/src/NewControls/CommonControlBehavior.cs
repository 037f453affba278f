/*
 * Adds shared focus, enabled-state and required-value behaviour to the WinForms control given to
 * the constructor, which subscribes handlers to that control's events. While the control is
 * enabled and focused, its BackColor is replaced by a yellow highlight and restored from the saved
 * colour on Leave; disabling it sets the system Control colour. For IDataAware controls with
 * ValueRequired, the parent's Paint handler outlines the control on the parent surface: red while
 * the value is null, and the parent's BackColor otherwise, which hides the outline. BlinkRequired
 * alternates those two colours on a worker thread and marshals each draw back with Invoke.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using ralraRex.Interfaces;

namespace ralraRex.Controls.NewControls
{
    public class CommonControlBehavior : IExtenderProvider
    {
        #region DrawRequired
        /// <summary>
        /// Signatures matching the two DrawRequered overloads, so the blink loop can hand them to
        /// Control.Invoke.
        /// </summary>
        private delegate void DrawRequiredDelegate(Graphics parentGraphics, Color color);
        private delegate void DrawRequiredSimpleDelegate(Graphics parentGraphics);
        #endregion
        #region OnControl...
        /// <summary>
        /// Recomputes whether a required value is missing and raises ControlRequireValueChanged
        /// only when that flag flips. It then refreshes the parent so its Paint handler redraws the
        /// outline. It is wired to LocationChanged as well, so the outline follows a moved control.
        /// </summary>
        public void OnControlValueChanged(object sender, EventArgs e)
        {
            var comm = control as IDataAware;
            bool newControlRequireValue = comm != null && comm.ValueRequired && comm.ValueIsNull;
            if (newControlRequireValue != controlRequireValue)
            {
                controlRequireValue = newControlRequireValue;
                if (ControlRequireValueChanged != null)
                    ControlRequireValueChanged.Invoke(this, EventArgs.Empty);
            }
            if (control.Parent != null)
                control.Parent.Refresh();
        }

        protected void OnControlParentChanged(object sender, EventArgs e)
        {
            // Hooks the new parent's Paint, because the outline is drawn on the parent's surface
            // around the control's bounds.
            if (control.Parent != null)
                control.Parent.Paint += OnControlParentPaint;
        }

        protected void OnControlParentPaint(object sender, PaintEventArgs e)
        {
            DrawRequered(e.Graphics);
        }
        protected void OnControlKeyDown(object sender, KeyEventArgs e)
        {
            // Return in a ralraRexTextEdit with EnterMoveNextControl set becomes a Tab keystroke,
            // moving focus to the next control in tab order.
            if (e.KeyCode == Keys.Return && sender is ralraRexTextEdit)
            {
                ralraRexTextEdit text = (ralraRexTextEdit)sender;
                if (text.EnterMoveNextControl)
                    SendKeys.Send("{Tab}");
            }
        }

        protected void OnControlEnabledChanged(object sender, EventArgs e)
        {
            // Enabling restores the colour saved by OnControlEnter; until Enter has run,
            // originalBackColor is an empty Color.
            if (control.Enabled)
                control.BackColor = originalBackColor;
            else
                control.BackColor = System.Drawing.SystemColors.Control;
        }
        protected void OnControlEnter(object sender, EventArgs e)
        {
            // The colour is saved before the highlight is applied so that Leave and EnabledChanged
            // can put it back. Nothing happens while the control is disabled.
            if (control.Enabled)
            {
                originalBackColor = control.BackColor;
                control.BackColor = controlFocusedBackColor;
            }
        }

        protected void OnControlLeave(object sender, EventArgs e)
        {
            if (control.Enabled)
                control.BackColor = originalBackColor;
        }
        #endregion
        public event EventHandler ControlRequireValueChanged;

        Color originalBackColor;
        Color requiredRectangleColor = Color.Red;
        Color controlFocusedBackColor = Color.Yellow;
        /// <summary>
        /// Set on HandleDestroyed and cleared on HandleCreated; the blink loop checks it before
        /// each Invoke, because Invoke needs a window handle.
        /// </summary>
        bool controlHandleDestroyed;
        /// <summary>
        /// When true, DrawRequered also draws an asterisk just right of the control in the same
        /// colour.
        /// </summary>
        bool drawSymbol;
        bool controlRequireValue;
        private Control control;

        public Control Control
        {
            get { return control; }
        }
        public bool ControlRequireValue
        {
            get
            {
                return controlRequireValue;
            }
        }

        /// <summary>
        /// Computes the initial required flag. The ValueRequiredChanged handler below updates that
        /// flag directly and does not raise ControlRequireValueChanged.
        /// </summary>
        public CommonControlBehavior(Control control)
        {
            this.control = control;
            this.control.EnabledChanged += OnControlEnabledChanged;
            this.control.Leave += OnControlLeave;
            this.control.Enter += OnControlEnter;
            this.control.KeyDown += OnControlKeyDown;
            this.control.ParentChanged += OnControlParentChanged;
            this.control.TextChanged += OnControlValueChanged;
            this.control.LocationChanged += OnControlValueChanged;
            this.control.HandleDestroyed += (_, __) => controlHandleDestroyed = true;
            this.control.HandleCreated += (_, __) => controlHandleDestroyed = false;
            IDataAware comm = this.control as IDataAware;
            controlRequireValue = comm != null && comm.ValueRequired && comm.ValueIsNull;
            if (comm != null)
                comm.ValueRequiredChanged += (_, __) => controlRequireValue = comm.ValueRequired && comm.ValueIsNull;
        }
        /// <summary>
        /// Picks the outline colour: red unless the control is IDataAware with a non-null value and
        /// has a parent, in which case the parent's BackColor paints over the outline.
        /// </summary>
        private void DrawRequered(Graphics parentGraphics)
        {
            IDataAware comm = control as IDataAware;
            Color color = requiredRectangleColor;
            if (comm != null && !comm.ValueIsNull && control.Parent != null)
                color = control.Parent.BackColor;
            DrawRequered(parentGraphics, color);
        }

        private void DrawRequered(Graphics parentGraphics, Color color)
        {
            IDataAware comm = control as IDataAware;
            // Draws only for IDataAware controls whose ValueRequired is true.
            if (comm != null && comm.ValueRequired)
            {
                // Uses parent coordinates and grows the rectangle by one pixel on each side. For a
                // 100x20 control at (10,10), the result is (9,9) with size 102x22, trimmed to
                // 102x21 by the next step.
                Rectangle rectangle = new Rectangle(control.Left, control.Top, control.Width, control.Height);
                rectangle.Inflate(1, 1);
                rectangle.Height -= 1;
                parentGraphics.DrawRectangle(new Pen(color), rectangle);
                if (drawSymbol)
                    parentGraphics.DrawString(
                        "*",
                        new Font("Arial", control.Font.Size + 2F),
                        new SolidBrush(color),
                        control.Right, control.Top
                    );
            }
        }

        public void BlinkRequired()
        {
            IDataAware comm = control as IDataAware;
            // Blinks only when the value is required, still null and a parent exists. The five
            // one-second cycles run on a new thread so the UI thread is not held for five seconds.
            if (comm != null && comm.ValueRequired && comm.ValueIsNull && control.Parent != null)
            {
                ThreadStart st = () =>
                {
                    BlinkRequired(control.Parent.CreateGraphics());
                };
                (new Thread(st)).Start();
            }
        }

        private void BlinkRequired(Graphics parentGraphics)
        {
            Color color1 = requiredRectangleColor;
            Color color2 = control.Parent.BackColor;
            // Each cycle draws red, waits 500 ms, draws the parent colour and waits again.
            // Disposal and handle state are checked before every Invoke, and either condition ends
            // the loop.
            for (int i = 0; i < 5; i++)
            {
                if (control.Disposing || controlHandleDestroyed) return;
                control.Invoke(new DrawRequiredDelegate(DrawRequered), parentGraphics, color1);
                Thread.Sleep(500);
                if (control.Disposing || controlHandleDestroyed) return;
                control.Invoke(new DrawRequiredDelegate(DrawRequered), parentGraphics, color2);
                Thread.Sleep(500);
            }
            if (control.Disposing || controlHandleDestroyed) return;
            // Finishes with the one-argument overload, so the final colour follows the current
            // value: red if still null, hidden otherwise.
            control.Invoke(new DrawRequiredSimpleDelegate(DrawRequered), parentGraphics);
        }

        public bool CanExtend(object extendee)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
