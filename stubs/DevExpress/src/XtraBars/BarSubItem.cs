// Stand-in for DevExpress.XtraBars.BarSubItem: a bar item that opens a menu of other items.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarSubItem : BarItem
    {
        public BarSubItem() { ItemLinks = new BarItemLinkCollection(); }

        public BarItemLinkCollection ItemLinks { get; private set; }
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();

        protected override ToolStripItem CreateToolStripItemCore(BarItemLink link)
        {
            var menu = new ToolStripDropDownButton();
            menu.DropDownOpening += (s, e) =>
            {
                menu.DropDownItems.Clear();
                foreach (BarItemLink l in ItemLinks.Including(LinksPersistInfo)) menu.DropDownItems.Add(l.Item.CreateToolStripItem(l));
            };
            menu.DropDownItems.Add(new ToolStripMenuItem());
            return menu;
        }
    }
}
