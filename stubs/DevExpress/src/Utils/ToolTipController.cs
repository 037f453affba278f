// Stand-in for DevExpress.Utils.ToolTipController: shows hints (plain or made of a SuperToolTip) for the
// controls given to it, through a WinForms ToolTip; BeforeShow lets a handler change a hint first.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class ToolTipController : Component
    {
        private readonly ToolTip toolTip = new ToolTip();
        private readonly Dictionary<Control, SuperToolTip> superTips = new Dictionary<Control, SuperToolTip>();
        private readonly Dictionary<Control, ToolTipIconType> iconTypes = new Dictionary<Control, ToolTipIconType>();

        public ToolTipController() { }
        public ToolTipController(IContainer container) { container.Add(this); }
        /// <summary>
        /// Rounded, AllowHtmlText, CloseOnClick, ToolTipType, IconSize and the two appearances are
        /// stored but never read in this stub, unlike DevExpress, which uses them to shape and
        /// paint the hint.
        /// </summary>
        public bool Rounded { get; set; }
        public bool AllowHtmlText { get; set; }
        public DefaultBoolean CloseOnClick { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipIconSize IconSize { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceTitle { get; } = new AppearanceObject();

        public event ToolTipControllerBeforeShowEventHandler BeforeShow;

        public void SetToolTip(Control control, string text) { toolTip.SetToolTip(control, text); }

        public void SetToolTipIconType(Control control, ToolTipIconType type) { iconTypes[control] = type; }

        /// <summary>Shows the SuperToolTip as the control's hint when the mouse rests on it.</summary>
        public void SetSuperTip(Control control, SuperToolTip superTip)
        {
            if (!superTips.ContainsKey(control)) control.MouseHover += (s, e) => ShowSuperTip((Control)s);
            superTips[control] = superTip;
        }

        private void ShowSuperTip(Control control)
        {
            SuperToolTip tip;
            if (!superTips.TryGetValue(control, out tip) || tip == null) return;
            var e = new ToolTipControllerShowEventArgs(control, control) { SuperTip = tip };
            BeforeShow?.Invoke(this, e);
            toolTip.Show(e.SuperTip.ToString(), control, 0, control.Height, toolTip.AutoPopDelay);
        }

        /// <summary>Shows a hint with a title at a screen point.</summary>
        public void ShowHint(string toolTipText, string title, Point screenPoint)
        {
            Form owner = Form.ActiveForm;
            if (owner == null) return;
            toolTip.ToolTipTitle = title ?? "";
            toolTip.Show(toolTipText ?? "", owner, owner.PointToClient(screenPoint), toolTip.AutoPopDelay);
        }

        public void ShowHint(string toolTipText, Point screenPoint) { ShowHint(toolTipText, null, screenPoint); }

        /// <summary>Shows the hint the arguments describe beside their control.</summary>
        public void ShowHint(ToolTipControllerShowEventArgs e)
        {
            BeforeShow?.Invoke(this, e);
            Control c = e.SelectedControl;
            if (c == null) return;
            toolTip.ToolTipTitle = e.Title ?? "";
            // A Question icon type shows the WinForms warning icon in this stub, unlike
            // DevExpress, which draws a question icon.
            toolTip.ToolTipIcon = e.IconType == ToolTipIconType.Information ? ToolTipIcon.Info : e.IconType == ToolTipIconType.Hand ? ToolTipIcon.Error : e.IconType == ToolTipIconType.Question ? ToolTipIcon.Warning : ToolTipIcon.None;
            string text = e.SuperTip != null ? e.SuperTip.ToString() : e.ToolTip;
            Control owner = c.FindForm() ?? c;
            toolTip.Show(text ?? "", owner, owner.PointToClient(c.PointToScreen(new Point(0, c.Height))), toolTip.AutoPopDelay);
        }

        public void HideHint()
        {
            Form owner = Form.ActiveForm;
            if (owner != null) toolTip.Hide(owner);
        }

        protected override void Dispose(bool disposing) { if (disposing) toolTip.Dispose(); base.Dispose(disposing); }
    }
}
