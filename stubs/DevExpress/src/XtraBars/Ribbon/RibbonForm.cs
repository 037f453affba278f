// Stand-in for DevExpress.XtraBars.Ribbon.RibbonForm: a form with a ribbon and a status bar.
using DevExpress.XtraEditors;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonForm : XtraForm
    {
        public RibbonControl Ribbon { get; set; }
        public RibbonStatusBar StatusBar { get; set; }

        /// <summary>Whether the ribbon shows.</summary>
        public RibbonVisibility RibbonVisibility
        {
            get { return Ribbon == null || Ribbon.Visible ? RibbonVisibility.Visible : RibbonVisibility.Hidden; }
            set { if (Ribbon != null) Ribbon.Visible = value != RibbonVisibility.Hidden; }
        }
    }
}
