// Stand-in for DevExpress.XtraEditors.PanelControl: a WinForms Panel with DevExpress border styles and appearance.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles borderStyle;

        public PanelControl()
        {
            base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// LookAndFeel has no effect on drawing in this stub, unlike DevExpress, where it picks the
        /// skin.
        /// </summary>
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public ToolTipController ToolTipController { get; set; }

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
