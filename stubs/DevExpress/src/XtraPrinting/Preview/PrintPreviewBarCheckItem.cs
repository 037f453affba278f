// Stand-in for DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem: a checkable preview menu item
// (an export format) that runs its command on the document viewer.
using DevExpress.XtraBars;

namespace DevExpress.XtraPrinting.Preview
{
    public class PrintPreviewBarCheckItem : BarCheckItem
    {
        public PrintingSystemCommand Command { get; set; }

        public bool BindableChecked { get { return Checked; } set { Checked = value; } }

        protected internal override void OnClick(BarItemLink link)
        {
            base.OnClick(link);
            if (Enabled) PrintPreviewCommand.Run(this, Command);
        }
    }
}
