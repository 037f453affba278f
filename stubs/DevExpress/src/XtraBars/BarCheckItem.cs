// Stand-in for DevExpress.XtraBars.BarCheckItem: a bar item with a checked state that a click toggles;
// items with the same GroupIndex (not 0) check one at a time, as radio buttons.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarCheckItem : BarItem
    {
        private bool isChecked;

        public int GroupIndex { get; set; }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                Refresh();
                if (value && GroupIndex != 0)
                    foreach (BarCheckItem other in GroupMates<BarCheckItem>(i => i.GroupIndex == GroupIndex)) other.Checked = false;
            }
        }

        protected internal override void OnClick(BarItemLink link)
        {
            if (Enabled) Checked = GroupIndex != 0 || !isChecked;
            base.OnClick(link);
        }

        protected override void Apply(ToolStripItem item)
        {
            base.Apply(item);
            var b = item as ToolStripButton;
            if (b != null) b.Checked = isChecked;
        }
    }
}
