// Stand-in for DevExpress.XtraEditors.SplitGroupPanel: one of the two panels of a SplitContainerControl.
namespace DevExpress.XtraEditors
{
    public class SplitGroupPanel : PanelControl
    {
        public SplitGroupPanel() { BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder; Dock = System.Windows.Forms.DockStyle.Fill; }

        public bool ShowCaption { get; set; }
        public int MinSize { get; set; }
        public DevExpress.Utils.Locations CaptionLocation { get; set; }
    }
}
