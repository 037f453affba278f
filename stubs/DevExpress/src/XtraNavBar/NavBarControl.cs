// Stand-in for DevExpress.XtraNavBar.NavBarControl: a vertical stack of groups; each group shows a
// header button (a click expands or collapses it) and, when expanded, its control container.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraNavBar
{
    public class NavBarControl : Panel, ISupportInitialize
    {
        private readonly Dictionary<NavBarGroup, Button> headers = new Dictionary<NavBarGroup, Button>();

        public NavBarControl()
        {
            Groups = new NavBarGroupCollection(this);
            AutoScroll = true;
        }

        public NavBarGroupCollection Groups { get; private set; }
        public NavBarItemCollection Items { get; } = new NavBarItemCollection();
        public NavPaneOptions OptionsNavPane { get; } = new NavPaneOptions();
        public NavBarGroup ActiveGroup { get; set; }
        /// <summary>
        /// This and the flag properties below are only stored, and no code in this stub reads them,
        /// while DevExpress uses them to set drag-and-drop, hints, link selection and scrolling.
        /// </summary>
        public NavBarDragDrop DragDropFlags { get; set; }
        public bool ExplorerBarShowGroupButtons { get; set; } = true;
        public bool SelectLinkOnPress { get; set; } = true;
        public bool ShowGroupHint { get; set; } = true;
        public bool ShowLinkHint { get; set; } = true;
        public SkinExplorerBarViewScrollStyle SkinExplorerBarViewScrollStyle { get; set; }

        internal void OnGroupAdded(NavBarGroup group)
        {
            var header = new Button { Height = 24, TextAlign = System.Drawing.ContentAlignment.MiddleLeft, FlatStyle = FlatStyle.Flat, TabStop = false };
            header.Click += (s, e) => { group.Expanded = !group.Expanded; ActiveGroup = group; };
            headers[group] = header;
            Controls.Add(header);
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int y = AutoScrollPosition.Y, width = ClientSize.Width;
            foreach (NavBarGroup g in Groups)
            {
                Button header;
                if (!headers.TryGetValue(g, out header)) continue;
                NavBarGroupControlContainer content = g.ControlContainer;
                header.Visible = g.Visible;
                if (content != null) content.Visible = g.Visible && g.Expanded;
                if (!g.Visible) continue;
                header.Text = (g.Expanded ? "\u25BC " : "\u25BA ") + g.Caption;
                if (g.Appearance.FontOrNull != null) header.Font = g.Appearance.FontOrNull;
                header.SetBounds(0, y, width, header.Height);
                y += header.Height;
                if (content != null && g.Expanded)
                {
                    content.SetBounds(0, y, width, g.GroupClientHeight);
                    y += g.GroupClientHeight;
                }
            }
        }

        public void BeginInit() { }
        public void EndInit() { PerformLayout(); }
    }
}
