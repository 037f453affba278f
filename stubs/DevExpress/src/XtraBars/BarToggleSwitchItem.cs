// Stand-in for DevExpress.XtraBars.BarToggleSwitchItem: an on/off switch of a bar or ribbon (a checked
// tool strip button); a click toggles Checked and raises CheckedChanged.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarToggleSwitchItem : BarItem
    {
        private bool isChecked;

        public bool Checked
        {
            get { return isChecked; }
            set { if (isChecked == value) return; isChecked = value; Refresh(); CheckedChanged?.Invoke(this, new ItemClickEventArgs()); }
        }

        public bool BindableChecked { get { return Checked; } set { Checked = value; } }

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
