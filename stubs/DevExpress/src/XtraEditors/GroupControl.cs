// Stand-in for DevExpress.XtraEditors.GroupControl: a panel with a caption bar at its top showing Text.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class GroupControl : PanelControl
    {
        public GroupControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            UpdateCaptionHeight();
        }

        public Image CaptionImage { get; set; }

        private int CaptionHeight { get { return Font.Height + 6; } }

        private void UpdateCaptionHeight()
        {
            Padding = new Padding(Padding.Left, CaptionHeight, Padding.Right, Padding.Bottom);
            Invalidate();
        }

        protected override void OnFontChanged(System.EventArgs e) { base.OnFontChanged(e); UpdateCaptionHeight(); }

        protected override void OnTextChanged(System.EventArgs e) { base.OnTextChanged(e); Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var r = new Rectangle(0, 0, ClientSize.Width, CaptionHeight);
            // The caption bar is filled with a plain system colour here; DevExpress paints it with
            // the current skin.
            e.Graphics.FillRectangle(SystemBrushes.ControlLight, r);
            int left = 4;
            if (CaptionImage != null) { e.Graphics.DrawImage(CaptionImage, 2, (r.Height - CaptionImage.Height) / 2); left += CaptionImage.Width + 2; }
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(left, 0, r.Width - left - 4, r.Height),
                SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }
    }
}
