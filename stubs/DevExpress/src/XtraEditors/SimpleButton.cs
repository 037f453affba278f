// Stand-in for DevExpress.XtraEditors.SimpleButton: a WinForms Button with DevExpress appearance and
// image options.
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class SimpleButton : Button
    {
        private bool allowFocus = true;

        public SimpleButton()
        {
            UseVisualStyleBackColor = true;
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
            ImageOptions = new SimpleButtonImageOptions(this);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public SimpleButtonImageOptions ImageOptions { get; private set; }

        private ToolTip toolTip;
        private string toolTipText;

        public Controls.BorderStyles ButtonStyle { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public DefaultBoolean AllowGlyphSkinning { get; set; }

        /// <summary>Whether the focus rectangle is drawn on the focused button.</summary>
        public DefaultBoolean ShowFocusRectangle { get; set; }

        protected override bool ShowFocusCues { get { return ShowFocusRectangle != DefaultBoolean.False && base.ShowFocusCues; } }

        /// <summary>The hint shown under the mouse.</summary>
        public string ToolTip
        {
            get { return toolTipText; }
            set { toolTipText = value; if (toolTip == null) toolTip = new ToolTip(); toolTip.SetToolTip(this, value); }
        }

        public ImageLocation ImageLocation { get { return ImageOptions.Location; } set { ImageOptions.Location = value; } }

        /// <summary>Whether the button takes the focus when clicked or tabbed to.</summary>
        public bool AllowFocus
        {
            get { return allowFocus; }
            set { allowFocus = value; SetStyle(ControlStyles.Selectable, value); TabStop = value; }
        }
    }
}
