// Stand-in for DevExpress.XtraEditors.SplitContainerControl: two panels with a splitter between them
// (a WinForms SplitContainer); a panel can be collapsed.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class SplitContainerControl : Control, ISupportInitialize
    {
        private readonly SplitContainer split = new SplitContainer { Dock = DockStyle.Fill };
        private bool collapsed;
        private SplitFixedPanel fixedPanel = SplitFixedPanel.Panel1;

        public SplitContainerControl()
        {
            Panel1 = new SplitGroupPanel();
            Panel2 = new SplitGroupPanel();
            split.Panel1.Controls.Add(Panel1);
            split.Panel2.Controls.Add(Panel2);
            Controls.Add(split);
            Size = new System.Drawing.Size(400, 200);
            split.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            split.SplitterMoved += (s, e) =>
            {
                int total = Horizontal ? split.Width : split.Height;
                splitterPosition = fixedPanel == SplitFixedPanel.Panel2 ? total - split.SplitterDistance - split.SplitterWidth : split.SplitterDistance;
            };
        }

        public SplitGroupPanel Panel1 { get; private set; }
        public SplitGroupPanel Panel2 { get; private set; }

        /// <summary>True: the panels stand side by side; false: one above the other.</summary>
        public bool Horizontal
        {
            get { return split.Orientation == Orientation.Vertical; }
            set { split.Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
        }

        /// <summary>The size of the fixed panel (applied again whenever the control is resized).</summary>
        public int SplitterPosition
        {
            get { return splitterPosition; }
            set { splitterPosition = value; ApplySplitterPosition(); }
        }

        private int splitterPosition = -1;

        private void ApplySplitterPosition()
        {
            if (splitterPosition < 0) return;
            int total = Horizontal ? split.Width : split.Height;
            int d = fixedPanel == SplitFixedPanel.Panel2 ? total - splitterPosition - split.SplitterWidth : splitterPosition;
            if (d > split.Panel1MinSize && d < total - split.Panel2MinSize - split.SplitterWidth) split.SplitterDistance = d;
        }

        protected override void OnLayout(LayoutEventArgs levent) { base.OnLayout(levent); ApplySplitterPosition(); }

        public SplitFixedPanel FixedPanel
        {
            get { return fixedPanel; }
            set { fixedPanel = value; split.FixedPanel = value == SplitFixedPanel.Panel1 ? System.Windows.Forms.FixedPanel.Panel1 : value == SplitFixedPanel.Panel2 ? System.Windows.Forms.FixedPanel.Panel2 : System.Windows.Forms.FixedPanel.None; }
        }

        public SplitCollapsePanel CollapsePanel { get; set; }
        /// <summary>
        /// ToolTipController, CaptionLocation and FireScrollEventOnMouseWheel are only stored in
        /// this stub, and nothing here reads them.
        /// </summary>
        public DevExpress.Utils.ToolTipController ToolTipController { get; set; }
        public DevExpress.Utils.Locations CaptionLocation { get; set; }
        public bool FireScrollEventOnMouseWheel { get; set; }

        /// <summary>Whether the CollapsePanel is collapsed.</summary>
        public bool Collapsed
        {
            get { return collapsed; }
            set
            {
                if (collapsed == value) return;
                collapsed = value;
                split.Panel1Collapsed = value && CollapsePanel == SplitCollapsePanel.Panel1;
                split.Panel2Collapsed = value && CollapsePanel == SplitCollapsePanel.Panel2;
                SplitGroupPanelCollapsed?.Invoke(this, new SplitGroupPanelCollapsedEventArgs());
            }
        }

        public event SplitGroupPanelCollapsedEventHandler SplitGroupPanelCollapsed;

        public void BeginInit() { }
        public void EndInit() { }
    }
}
