// Stand-in for DevExpress.Utils.Menu.DXMenuCheckItem: a popup menu item with a check mark.
using System;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    public class DXMenuCheckItem : DXMenuItem
    {
        public DXMenuCheckItem(string caption, bool check, System.Drawing.Image image, EventHandler checkedChanged) : base(caption, null, image) { Checked = check; if (checkedChanged != null) CheckedChanged += checkedChanged; }

        public bool Checked { get; set; }

        public event EventHandler CheckedChanged;

        public override void OnClick()
        {
            Checked = !Checked;
            CheckedChanged?.Invoke(this, EventArgs.Empty);
            base.OnClick();
        }

        internal override ToolStripItem CreateToolStripItem()
        {
            var item = (ToolStripMenuItem)base.CreateToolStripItem();
            item.Checked = Checked;
            return item;
        }
    }
}
