// Stand-in for DevExpress.XtraBars.BarStaticItem: a text shown in a bar (a tool strip label).
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarStaticItem : BarItem
    {
        public StringAlignment TextAlignment { get; set; }
        public DevExpress.XtraEditors.Controls.BorderStyles Border { get; set; }

        protected override ToolStripItem CreateToolStripItemCore(BarItemLink link)
        {
            var label = new ToolStripLabel();
            label.Click += (s, e) => OnClick(link);
            return label;
        }
    }
}
