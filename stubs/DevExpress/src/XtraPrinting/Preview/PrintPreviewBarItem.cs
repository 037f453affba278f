// Stand-in for DevExpress.XtraPrinting.Preview.PrintPreviewBarItem: a preview toolbar button that runs
// its print command on the document viewer.
using DevExpress.XtraBars;

namespace DevExpress.XtraPrinting.Preview
{
    public class PrintPreviewBarItem : BarButtonItem
    {
        public PrintingSystemCommand Command { get; set; }

        protected internal override void OnClick(BarItemLink link)
        {
            base.OnClick(link);
            if (Enabled) PrintPreviewCommand.Run(this, Command);
        }
    }
}
