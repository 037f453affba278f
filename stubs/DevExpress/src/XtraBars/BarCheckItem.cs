// Stand-in for DevExpress.XtraBars.BarCheckItem: a bar item with a checked state that a click toggles.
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
            set { if (isChecked == value) return; isChecked = value; Refresh(); CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, null)); }
        }

        public event ItemClickEventHandler CheckedChanged;

        protected internal override void OnClick(BarItemLink link)
        {
            if (Enabled) Checked = !isChecked;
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
