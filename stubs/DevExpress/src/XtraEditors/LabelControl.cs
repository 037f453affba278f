// Stand-in for DevExpress.XtraEditors.LabelControl: a WinForms Label that takes its colours, font and
// alignment from Appearance; with AutoSizeMode Vertical it keeps its width and grows to fit its text.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class LabelControl : Label
    {
        private LabelAutoSizeMode autoSizeMode;

        public LabelControl()
        {
            AutoSize = true;
            Appearance.Changed += (s, e) => ApplyAppearance();
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DefaultBoolean AllowGlyphSkinning { get; set; }

        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle
        {
            // Any border other than none reads back as Simple here, so a label set to UltraFlat
            // reports Simple; DevExpress returns the style that was set.
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? DevExpress.XtraEditors.Controls.BorderStyles.NoBorder : DevExpress.XtraEditors.Controls.BorderStyles.Simple; }
            set { base.BorderStyle = value == DevExpress.XtraEditors.Controls.BorderStyles.Simple || value == DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat ? System.Windows.Forms.BorderStyle.FixedSingle : System.Windows.Forms.BorderStyle.None; }
        }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set { autoSizeMode = value; AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal; FitHeight(); }
        }

        private void ApplyAppearance()
        {
            if (Appearance.Options.UseBackColor || !Appearance.BackColor.IsEmpty) BackColor = Appearance.BackColor;
            if (!Appearance.ForeColor.IsEmpty) ForeColor = Appearance.ForeColor;
            if (Appearance.FontOrNull != null) Font = Appearance.FontOrNull;
            TextAlign = Appearance.TextOptions.ToContentAlignment();
            FitHeight();
        }

        private void FitHeight()
        {
            if (autoSizeMode != LabelAutoSizeMode.Vertical || Width <= 0) return;
            Size need = TextRenderer.MeasureText(Text, Font, new Size(Width, int.MaxValue), TextFormatFlags.WordBreak);
            if (need.Height + Padding.Vertical != Height) Height = need.Height + Padding.Vertical;
        }

        protected override void OnTextChanged(System.EventArgs e) { base.OnTextChanged(e); FitHeight(); }
        protected override void OnSizeChanged(System.EventArgs e) { base.OnSizeChanged(e); FitHeight(); }
    }
}
