// Stand-in for DevExpress.Utils.PeekFormButton: a button on the button panel of a flyout panel.
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraEditors.ButtonPanel;
using DevExpress.XtraEditors.ButtonsPanelControl;

namespace DevExpress.Utils
{
    public class PeekFormButton : IBaseButton
    {
        public PeekFormButton(string caption, bool isChecked, ButtonImageOptions imageOptions, ButtonStyle style, string toolTip, int width,
            bool enabled, SuperToolTip superTip, bool useCaption, bool isSeparator, bool visible, object tag, int groupIndex, bool isLeft)
        {
            // Only the caption, enabled and visible arguments are kept in this stub; the rest,
            // such as the check state, image, style, tooltip and tag, are ignored, unlike
            // DevExpress, where the button keeps them as its properties.
            Caption = caption; Enabled = enabled; Visible = visible;
        }

        public string Caption { get; set; }
        public bool Enabled { get; set; }
        public bool Visible { get; set; }
    }
}
