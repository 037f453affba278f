// Stand-in for DevExpress.XtraBars.Bar: a toolbar of a bar manager, shown as a WinForms ToolStrip in the
// bar dock control of its side.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class Bar
    {
        private ToolStrip strip;

        public Bar()
        {
            ItemLinks = new BarItemLinkCollection();
            ItemLinks.CollectionChanged += (s, e) => Rebuild();
            LinksPersistInfo.CollectionChanged += (s, e) => Rebuild();
        }

        public string BarName { get; set; }
        public string Text { get; set; }
        /// <summary>
        /// DockCol, DockRow, DockStyle, CanDockStyle and OptionsBar are only stored in this stub,
        /// unlike DevExpress, whose bar manager uses them to place the bar and set its behavior.
        /// </summary>
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; }
        public BarOptions OptionsBar { get; } = new BarOptions();
        public BarItemLinkCollection ItemLinks { get; private set; }
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();

        /// <summary>The tool strip that shows the bar (made on first use).</summary>
        internal ToolStrip Strip
        {
            get
            {
                if (strip == null) { strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = System.Windows.Forms.DockStyle.Top, Stretch = true }; Rebuild(); }
                return strip;
            }
        }

        internal void Rebuild()
        {
            if (strip == null) return;
            foreach (ToolStripItem i in new System.Collections.ArrayList(strip.Items)) i.Dispose();
            strip.Items.Clear();
            foreach (BarItemLink link in ItemLinks.Including(LinksPersistInfo))
            {
                if (!link.Visible) continue;
                if (link.BeginGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                strip.Items.Add(link.Item.CreateToolStripItem(link));
            }
        }
    }
}
