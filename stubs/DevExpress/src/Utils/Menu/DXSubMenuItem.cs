// Stand-in for DevExpress.Utils.Menu.DXSubMenuItem: a popup menu item that opens a submenu.
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    public class DXSubMenuItem : DXMenuItem
    {
        public DXSubMenuItem() { }

        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();

        internal override ToolStripItem CreateToolStripItem()
        {
            var item = (ToolStripMenuItem)base.CreateToolStripItem();
            foreach (DXMenuItem i in Items) item.DropDownItems.Add(i.CreateToolStripItem());
            return item;
        }
    }
}
