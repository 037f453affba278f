/*
 * A DevExpress flyout panel that opens its beak form centred on the parent form and, while open,
 * disables the parent form's visible, enabled controls except labels of the listed types, the
 * given input control, read-only text boxes and the containers that hold them. CreateBeakFormCore
 * supplies a beak form whose automatic location check runs only once, and CheckToolWindowLocation
 * can force that check again. Disabled controls are remembered by handle and re-enabled in
 * OnHiding, which also detaches the activation handler and resets Operation.
 * ChangeFlyPanelLocation moves the open form by the offset between successive calls.
 */
using DevExpress.Utils;
using System.Windows.Forms;
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using ralraRex.MetaData.Extensions.UI;
using ralraRex.ARMCommon.Controls;

namespace ralraRex.ARMCasherNew.Controls
{
    class FlyoutPanelEx : FlyoutPanel
    {
        private FlyoutPanelBeakFormEx bf;
        private Point pt = Point.Empty;
        /// <summary>
        /// Matched against GetType() with Contains, so only these exact types count, not subclasses
        /// of them.
        /// </summary>
        private List<Type> pluggedControlsTypes = new List<Type>() { typeof(Label), typeof(ARMInfoLabel), typeof(FlyoutPanelEx), typeof(ARMLabel), typeof(DevExpress.XtraEditors.LabelControl) };
        /// <summary>
        /// Handles of controls disabled by DisableControls; OnHiding turns each back into a control
        /// with Control.FromHandle to re-enable it.
        /// </summary>
        private List<IntPtr> controlsToDisableWhileFlyout = new List<IntPtr>();
        /// <summary>
        /// Handle of the tool form that already has Form_Activated attached, so repeated
        /// ShowBeakFormEx calls on the same form do not subscribe twice.
        /// </summary>
        private IntPtr formHandle = IntPtr.Zero;

        protected override FlyoutPanelToolForm CreateBeakFormCore(Control owner, FlyoutPanel content, Rectangle rect, Point loc, Point offset)
        {
            var anchor = loc;
            FlyoutPanelOptions options = new BeakFlyoutPanelOptions(anchor);
            options.AnchorType = DevExpress.Utils.Win.PopupToolWindowAnchor.Default;
            options.AnimationType = DevExpress.Utils.Win.PopupToolWindowAnimation.None;
            options.CloseOnOuterClick = this.OptionsBeakPanel.CloseOnOuterClick;
            // Kept so CheckToolWindowLocation can reach the form's forced location check.
            bf = new FlyoutPanelBeakFormEx(owner, content, options as DevExpress.Utils.BeakFlyoutPanelOptions);
            return bf;
        }

        public void CheckToolWindowLocation()
        {
            if (bf != null)
                bf.CheckToolWindowLocationEx();
        }

        public FlyoutPanelOperation Operation { set; get; }

        public void ChangeFlyPanelLocation(Point location)
        {
            ToolFormObjectInfo info = GetCurrentObjectInfo();
            // The first call only records the point. For example, with pt (100,100) and location
            // (110,95), the form moves by (10,-5).
            if (pt != Point.Empty && info.Form != null)
            {
                var xoff = location.X - pt.X;
                var yoff = location.Y - pt.Y;
                Point infoFormLocation = info.Form.Location;
                infoFormLocation.Offset(xoff, yoff);
                info.Form.Location = infoFormLocation;
            }
            pt = location;
        }

        public void ShowBeakFormEx(Control input)
        {
            ShowBeakFormEx();
            // The form is shown before controls are disabled.
            DisableControls(input);
        }

        private void Form_Activated(object sender, EventArgs e)
        {
            // Sends activation back to the parent form whenever the tool form is activated.
            ParentForm.Activate();
        }

        protected override void Dispose(bool disposing)
        {
            DisposeInfoForm();
            base.Dispose(disposing);
        }

        public void ShowBeakFormEx()
        {
            int x, y;
            // Example: parent at (0,0) sized 800x600 with a panel height of 200 gives the point
            // (400,400).
            x = ParentForm.Location.X + ParentForm.Width / 2;
            y = ParentForm.Location.Y + ParentForm.Height / 2 + this.Height / 2;
            var pp = new System.Drawing.Point(x, y);
            this.ShowBeakForm(pp);
            ToolFormObjectInfo info = GetCurrentObjectInfo();
            if (info.Form != null)
            {
                if ((info.Form as Control).Handle != formHandle)
                {
                    formHandle = (info.Form as Control).Handle;
                    info.Form.Activated += Form_Activated;
                }
            }
            else
            {
                formHandle = IntPtr.Zero;
            }
        }
        private void DisposeInfoForm()
        {
            ToolFormObjectInfo info = GetCurrentObjectInfo();
            if (info.Form != null)
            {
                info.Form.Activated -= Form_Activated;
                formHandle = IntPtr.Zero;
            }
        }

        public void DisableControls(Control input)
        {
            controlsToDisableWhileFlyout.Clear();
            List<Control> list = new List<Control>();
            List<Control> _controls;
            List<Control> controls = ParentForm.FindAllChildrenByType<Control>().Where(w => w.Visible && w.Enabled).ToList();
            // Controls that stay enabled: visible, enabled and either of a listed type, the input
            // control, or a read-only TextBox.
            List<Control> Ctemp = controls.AsParallel().Where(w => w.Visible && w.Enabled && (pluggedControlsTypes.Contains(w.GetType()) || (w == input) || (w is TextBox && ((TextBox)w).ReadOnly))).ToList();
            // Controls from the GetControlPath results of the kept controls, without duplicates
            // and only those that have children.
            List<Control> plugedParents = Ctemp.AsParallel().Select(s => s.GetControlPath()).SelectMany(s => s).Distinct().Where(w => w.Controls.Count > 0).Reverse().ToList();
            foreach (Control p in plugedParents)
            {
                for (int i = 0; i < p.Controls.Count; i++)
                {
                    Control child = p.Controls[i];
                    // Excludes the kept kinds and the path containers themselves, so the
                    // containers of kept controls stay enabled.
                    _controls = child.FindAllChildrenByType<Control>().Where(w => w.Visible && w.Enabled && !pluggedControlsTypes.Contains(w.GetType()) && (w != input) && (!(w is TextBox) || !((TextBox)w).ReadOnly) && !plugedParents.Contains(w)).ToList();
                    if (_controls.Any())
                    {
                        list.AddRange(_controls);
                    }
                }
            }

            foreach (Control item in list)
            {
                item.Enabled = false;
                controlsToDisableWhileFlyout.Add(item.Handle);
            }
        }

        protected override void OnHiding(FlyoutPanelEventArgs e)
        {
            controlsToDisableWhileFlyout.ForEach(f => {
                try
                {
                    // Control.FromHandle returns null when no control owns the handle any more;
                    // the resulting exception is swallowed so the remaining controls are still
                    // re-enabled.
                    Control.FromHandle(f).Enabled = true;
                }
                catch { }
            });

            controlsToDisableWhileFlyout.Clear();
            DisposeInfoForm();
            // State is reset before the base hiding logic runs.
            Operation = FlyoutPanelOperation.None;
            base.OnHiding(e);
        }
    }

    class FlyoutPanelBeakFormEx : FlyoutPanelBeakForm
    {
        /// <summary>
        /// Lets the automatic location check run only once per form.
        /// </summary>
        bool needCheckToolWindowLocation = true;
        public FlyoutPanelBeakFormEx(Control owner, FlyoutPanel content, BeakFlyoutPanelOptions beakOptions) : base(owner, content, beakOptions)
        {
        }

        protected override void CreateHandle()
        {
            base.CreateHandle();
        }
        protected override void CheckToolWindowLocation()
        {
            if (needCheckToolWindowLocation)
            {
                base.CheckToolWindowLocation();
                needCheckToolWindowLocation = false;
            }
        }

        /// <summary>
        /// Skips the flag so the base check runs each time it is called.
        /// </summary>
        public void CheckToolWindowLocationEx()
        {
            base.CheckToolWindowLocation();
        }
    }
}
