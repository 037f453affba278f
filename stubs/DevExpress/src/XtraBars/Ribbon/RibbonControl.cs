// Stand-in for DevExpress.XtraBars.Ribbon.RibbonControl: the ribbon at the top of a form, shown as a
// WinForms TabControl with a tab a page; each tab holds a tool strip of the page's groups (a caption
// label, then the group's items). A click on an item raises the item's ItemClick.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonControl : Control, ISupportInitialize
    {
        private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        private int initCount;

        public RibbonControl()
        {
            Items = new BarItems(null, this);
            Pages = new RibbonPageCollection(this);
            ExpandCollapseItem = new BarButtonItem();
            Controls.Add(tabs);
            Dock = DockStyle.Top;
            // The height is fixed here, while the DevExpress ribbon sizes itself to fit its pages
            // and groups.
            Height = 100;
        }

        public BarItems Items { get; private set; }
        public RibbonPageCollection Pages { get; private set; }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public BarItem ExpandCollapseItem { get; private set; }
        public RibbonStatusBar StatusBar { get; set; }
        public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();
        public RibbonOptionsTouch OptionsTouch { get; } = new RibbonOptionsTouch();
        public int MaxItemId { get; set; }
        public bool AllowKeyTips { get; set; } = true;
        public bool AllowMdiChildButtons { get; set; } = true;
        public bool AllowMinimizeRibbon { get; set; } = true;
        public bool AllowTrimPageText { get; set; } = true;
        public bool ShowQatLocationSelector { get; set; } = true;
        public bool ShowToolbarCustomizeItem { get; set; } = true;
        public DefaultBoolean DrawGroupCaptions { get; set; }
        public DefaultBoolean DrawGroupsBorderMode { get; set; }
        public DefaultBoolean ShowApplicationButton { get; set; }
        public DefaultBoolean ShowDisplayOptionsMenuButton { get; set; }
        public DefaultBoolean ShowExpandCollapseButton { get; set; }
        public DefaultBoolean TransparentEditorsMode { get; set; }
        public ShowPageHeadersMode ShowPageHeadersMode { get; set; }

        internal RibbonPage SelectedPage
        {
            get { int i = tabs.SelectedIndex; return i >= 0 && i < tabs.TabPages.Count ? (RibbonPage)tabs.TabPages[i].Tag : null; }
            set { foreach (TabPage t in tabs.TabPages) if (t.Tag == value) tabs.SelectedTab = t; }
        }

        public void BeginInit() { initCount++; }
        public void EndInit() { if (initCount > 0) initCount--; Rebuild(); }

        /// <summary>Shows the pages, their groups and items.</summary>
        internal void Rebuild()
        {
            if (initCount > 0) return;
            RibbonPage selected = SelectedPage;
            tabs.TabPages.Clear();
            foreach (RibbonPage page in Pages)
            {
                var tab = new TabPage(page.Text) { Tag = page };
                var strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, ImageScalingSize = new Size(24, 24) };
                foreach (RibbonPageGroup group in page.Groups)
                {
                    if (strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                    // Here the caption comes before the group's items, while DevExpress draws a
                    // group's caption under its items.
                    if (group.Text.Length > 0) strip.Items.Add(new ToolStripLabel(group.Text) { ForeColor = SystemColors.GrayText });
                    foreach (BarItemLink link in group.ItemLinks)
                    {
                        if (!link.Visible) continue;
                        if (link.Item.Ribbon == null) link.Item.Ribbon = this;
                        strip.Items.Add(link.Item.CreateToolStripItem(link));
                    }
                }
                tab.Controls.Add(strip);
                tabs.TabPages.Add(tab);
            }
            if (selected != null) SelectedPage = selected;
        }
    }
}
