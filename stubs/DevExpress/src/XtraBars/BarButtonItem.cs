// Stand-in for DevExpress.XtraBars.BarButtonItem: a button of a bar; with ButtonStyle Check it stays
// down (Down) until clicked again.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarButtonItem : BarItem
    {
        private bool down;

        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) { Caption = caption; if (manager != null) manager.Items.Add(this); }

        public BarButtonStyle ButtonStyle { get; set; }
        public bool ActAsDropDown { get; set; }
        public int GroupIndex { get; set; }

        public bool Down
        {
            get { return down; }
            set { if (down == value) return; down = value; Refresh(); }
        }

        protected internal override void OnClick(BarItemLink link)
        {
            if (ButtonStyle == BarButtonStyle.Check && Enabled) Down = !down;
            base.OnClick(link);
        }

        protected override void Apply(ToolStripItem item)
        {
            base.Apply(item);
            var b = item as ToolStripButton;
            if (b != null) b.Checked = down;
        }
    }
}
