// Stand-in for DevExpress.Utils.AppearanceObject: the colours, font and text options of a part of a
// control. The stand-in controls read them when they paint through WinForms.
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils
{
    public class AppearanceObject
    {
        private Color backColor = Color.Empty, foreColor = Color.Empty;
        private Font font;

        public AppearanceObject() { TextOptions = new TextOptions(OnChanged); }

        /// <summary>Raised when a setting that the owning control paints with changes.</summary>
        internal event System.EventHandler Changed;

        private void OnChanged() { Changed?.Invoke(this, System.EventArgs.Empty); }

        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; private set; }

        public Color BackColor { get { return backColor; } set { backColor = value; Options.UseBackColor = !value.IsEmpty; OnChanged(); } }
        public Color BackColor2 { get; set; }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; Options.UseForeColor = !value.IsEmpty; OnChanged(); } }
        public Color BorderColor { get; set; }
        public LinearGradientMode GradientMode { get; set; }

        public Font Font
        {
            get { return font ?? Control_DefaultFont; }
            set { font = value; Options.UseFont = value != null; OnChanged(); }
        }

        internal static Font Control_DefaultFont { get { return System.Windows.Forms.Control.DefaultFont; } }

        /// <summary>The font set here, or null.</summary>
        internal Font FontOrNull { get { return font; } }

        /// <summary>Applies the colours, font and alignment that are set here to a grid cell style.</summary>
        internal void ApplyTo(System.Windows.Forms.DataGridViewCellStyle style)
        {
            if (!backColor.IsEmpty && backColor != Color.Transparent) style.BackColor = backColor;
            if (!foreColor.IsEmpty) style.ForeColor = foreColor;
            if (font != null) style.Font = font;
            if (TextOptions.HAlignment != HorzAlignment.Default || TextOptions.VAlignment != VertAlignment.Default)
                style.Alignment = (System.Windows.Forms.DataGridViewContentAlignment)TextOptions.ToContentAlignment();
            if (TextOptions.WordWrap == WordWrap.Wrap) style.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        }

        /// <summary>Applies the colours and font that are set here to a WinForms control.</summary>
        internal void ApplyTo(System.Windows.Forms.Control c)
        {
            if (!backColor.IsEmpty && backColor != Color.Transparent) c.BackColor = backColor;
            if (!foreColor.IsEmpty) c.ForeColor = foreColor;
            if (font != null) c.Font = font;
        }

        public void Reset()
        {
            backColor = foreColor = Color.Empty;
            BackColor2 = BorderColor = Color.Empty;
            font = null;
            Options.Reset();
            TextOptions.Reset();
            OnChanged();
        }

        public void BeginUpdate() { }
        public void EndUpdate() { }

        public void DrawBackground(GraphicsCache cache, Rectangle bounds)
        {
            if (backColor.IsEmpty) return;
            using (var brush = new SolidBrush(backColor)) cache.Graphics.FillRectangle(brush, bounds);
        }

        public void DrawString(GraphicsCache cache, string text, Rectangle bounds)
        {
            using (var brush = new SolidBrush(foreColor.IsEmpty ? SystemColors.ControlText : foreColor))
                cache.Graphics.DrawString(text ?? "", Font, brush, bounds, TextOptions.GetStringFormat());
        }
    }
}
