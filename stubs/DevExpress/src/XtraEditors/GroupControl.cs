// Stand-in for DevExpress.XtraEditors.GroupControl: a panel with a caption bar at its top showing Text.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class GroupControl : PanelControl
    {
        private bool showCaption = true;

        public GroupControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            AppearanceCaption.Changed += (s, e) => UpdateCaptionHeight();
            UpdateCaptionHeight();
        }

        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public Image CaptionImage { get; set; }

        public bool ShowCaption { get { return showCaption; } set { showCaption = value; UpdateCaptionHeight(); } }

        private int CaptionHeight { get { return showCaption ? AppearanceCaption.Font.Height + 6 : 0; } }

        private void UpdateCaptionHeight()
        {
            Padding = new Padding(Padding.Left, CaptionHeight, Padding.Right, Padding.Bottom);
            Invalidate();
        }

        protected override void OnTextChanged(System.EventArgs e) { base.OnTextChanged(e); Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!showCaption) return;
            var r = new Rectangle(0, 0, ClientSize.Width, CaptionHeight);
            using (var back = new SolidBrush(AppearanceCaption.BackColor.IsEmpty ? SystemColors.ControlLight : AppearanceCaption.BackColor))
                e.Graphics.FillRectangle(back, r);
            int left = 4;
            if (CaptionImage != null) { e.Graphics.DrawImage(CaptionImage, 2, (r.Height - CaptionImage.Height) / 2); left += CaptionImage.Width + 2; }
            TextRenderer.DrawText(e.Graphics, Text, AppearanceCaption.Font, new Rectangle(left, 0, r.Width - left - 4, r.Height),
                AppearanceCaption.ForeColor.IsEmpty ? SystemColors.ControlText : AppearanceCaption.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }
    }
}
