// Stand-in for DevExpress.XtraBars.Ribbon.RibbonStatusBar: the status bar of a ribbon form (a WinForms
// StatusStrip of its items).
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonStatusBar : Control
    {
        private readonly StatusStrip strip = new StatusStrip { Dock = DockStyle.Fill, SizingGrip = false };

        public RibbonStatusBar()
        {
            ItemLinks = new BarItemLinkCollection();
            ItemLinks.CollectionChanged += (s, e) => Rebuild();
            Controls.Add(strip);
            Dock = DockStyle.Bottom;
            Height = 24;
        }

        public BarItemLinkCollection ItemLinks { get; private set; }
        public RibbonControl Ribbon { get; set; }

        private void Rebuild()
        {
            strip.Items.Clear();
            foreach (BarItemLink link in ItemLinks) strip.Items.Add(link.Item.CreateToolStripItem(link));
        }
    }
}
