// Stand-in for DevExpress.XtraBars.BarButtonItem: a button of a bar; with ButtonStyle Check it stays
// down until clicked again, or until another check button with the same GroupIndex (not 0) is clicked.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarButtonItem : BarItem
    {
        private bool down;

        public BarButtonItem() { }

        public BarButtonStyle ButtonStyle { get; set; }
        public bool ActAsDropDown { get; set; }
        public int GroupIndex { get; set; }

        protected internal override void OnClick(BarItemLink link)
        {
            if (ButtonStyle == BarButtonStyle.Check && Enabled)
            {
                down = GroupIndex != 0 || !down;
                Refresh();
                if (GroupIndex != 0)
                    foreach (BarButtonItem other in GroupMates<BarButtonItem>(i => i.ButtonStyle == BarButtonStyle.Check && i.GroupIndex == GroupIndex))
                    {
                        other.down = false;
                        other.Refresh();
                    }
            }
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
