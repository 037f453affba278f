// Stand-in for DevExpress.Utils.FlyoutPanel: a panel of the form that pops up in its own window
// (ShowBeakForm) and goes back when hidden; its button panel's clicks raise ButtonClick.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ButtonPanel;

namespace DevExpress.Utils
{
    public class FlyoutPanel : PanelControl
    {
        private FlyoutPanelToolForm toolForm;
        private Panel buttonPanel;
        private Control home;

        public FlyoutPanel() { Visible = false; }

        public Form ParentForm { get; set; }
        public FlyoutPanelBeakOptions OptionsBeakPanel { get; } = new FlyoutPanelBeakOptions();
        public FlyoutPanelButtonOptions OptionsButtonPanel { get; } = new FlyoutPanelButtonOptions();
        public FlyoutPanelState FlyoutPanelState { get; } = new FlyoutPanelState();

        public event FlyoutPanelButtonClickEventHandler ButtonClick;

        protected virtual FlyoutPanelToolForm CreateBeakFormCore(Control owner, FlyoutPanel content, Rectangle rect, Point loc, Point offset)
        {
            return new FlyoutPanelBeakForm(owner, content, new BeakFlyoutPanelOptions(loc) { CloseOnOuterClick = OptionsBeakPanel.CloseOnOuterClick });
        }

        protected ToolFormObjectInfo GetCurrentObjectInfo() { return new ToolFormObjectInfo { Form = toolForm }; }

        /// <summary>Shows the panel in a window pointing at the screen point.</summary>
        public void ShowBeakForm(Point location)
        {
            if (FlyoutPanelState.IsActive) return;
            Control owner = (Control)ParentForm ?? Parent;
            toolForm = CreateBeakFormCore(owner, this, Bounds, location, Point.Empty);
            home = Parent;
            if (home != null) home.Controls.Remove(this);
            Dock = DockStyle.Fill;
            BuildButtonPanel();
            toolForm.Controls.Add(this);
            Visible = true;
            FlyoutPanelState.IsActive = true;
            toolForm.Show(toolForm.Owner);
        }

        public void HideBeakForm()
        {
            if (!FlyoutPanelState.IsActive) return;
            OnHiding(new FlyoutPanelEventArgs());
            FlyoutPanelState.IsActive = false;
            FlyoutPanelToolForm form = toolForm;
            toolForm = null;
            if (form != null)
            {
                form.Controls.Remove(this);
                form.Close();
            }
            Visible = false;
            Dock = DockStyle.None;
            if (home != null) home.Controls.Add(this);
        }

        protected virtual void OnHiding(FlyoutPanelEventArgs e) { }

        private void BuildButtonPanel()
        {
            if (buttonPanel != null) { Controls.Remove(buttonPanel); buttonPanel.Dispose(); buttonPanel = null; }
            if (!OptionsButtonPanel.ShowButtonPanel) return;
            buttonPanel = new FlowLayoutPanel { Bounds = new Rectangle(0, 0, Width, OptionsButtonPanel.ButtonPanelHeight), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, FlowDirection = FlowDirection.RightToLeft };
            foreach (IBaseButton b in OptionsButtonPanel.Buttons)
            {
                if (!b.Visible) continue;
                var button = new Button { Text = b.Caption, Enabled = b.Enabled, Height = OptionsButtonPanel.ButtonPanelHeight, AutoSize = true };
                // The arguments are made without the clicked button in this stub, unlike
                // DevExpress, whose button click arguments tell the handler which button was
                // clicked.
                button.Click += (s, e) => ButtonClick?.Invoke(this, new FlyoutPanelButtonClickEventArgs());
                buttonPanel.Controls.Add(button);
            }
            Controls.Add(buttonPanel);
            buttonPanel.BringToFront();
        }
    }
}
