// Stand-in for DevExpress.XtraReports.UI.XRControl: an element of a report (position, size, text, font)
// that the stand-in renderer draws; text may name fields of the data row as [FIELD].
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public class XRControl : Component
    {
        public XRControl() { Controls = new XRControlCollection(); }

        public string Name { get; set; }
        public virtual string Text { get; set; } = "";
        public Font Font { get; set; }
        public Point Location { get; set; }
        public virtual Size Size { get; set; } = new Size(100, 23);
        /// <summary>
        /// Only stored; the stub draws every location and size as plain pixels, with no conversion
        /// by Dpi.
        /// </summary>
        public float Dpi { get; set; } = 100f;
        public PaddingInfo Padding { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public bool Visible { get; set; } = true;
        public StylePriority StylePriority { get; } = new StylePriority();
        public XRControlCollection Controls { get; private set; }

        public Rectangle Bounds { get { return new Rectangle(Location, Size); } set { Location = value.Location; Size = value.Size; } }

        /// <summary>This control's inner controls of the type, at any depth.</summary>
        public IEnumerable<T> AllControls<T>() where T : XRControl
        {
            foreach (XRControl c in Controls)
            {
                var t = c as T;
                if (t != null) yield return t;
                foreach (T inner in c.AllControls<T>()) yield return inner;
            }
        }

        /// <summary>The text with each [FIELD] replaced by the row's value.</summary>
        internal string GetText(object row)
        {
            if (row == null || string.IsNullOrEmpty(Text)) return Text;
            return Regex.Replace(Text, @"\[([^\]]+)\]", m => System.Convert.ToString(ListAccess.GetValue(row, m.Groups[1].Value)));
        }

        /// <summary>Draws the control, and the controls in it, for the data row.</summary>
        internal virtual void Draw(Graphics g, Point origin, object row)
        {
            if (!Visible) return;
            var r = new Rectangle(origin.X + Location.X, origin.Y + Location.Y, Size.Width, Size.Height);
            DrawContent(g, r, row);
            foreach (XRControl c in Controls) c.Draw(g, r.Location, row);
        }

        protected virtual void DrawContent(Graphics g, Rectangle r, object row)
        {
            string text = GetText(row);
            if (string.IsNullOrEmpty(text)) return;
            var inner = new Rectangle(r.X + Padding.Left, r.Y + Padding.Top, r.Width - Padding.Left - Padding.Right, r.Height - Padding.Top - Padding.Bottom);
            // Text is always black and word-wrapped; the stub draws no background, borders or fore
            // color.
            TextRenderer.DrawText(g, text, Font ?? Control.DefaultFont, inner, Color.Black, Flags(TextAlignment) | TextFormatFlags.WordBreak);
        }

        internal static TextFormatFlags Flags(TextAlignment a)
        {
            switch (a)
            {
                case TextAlignment.TopCenter: return TextFormatFlags.Top | TextFormatFlags.HorizontalCenter;
                case TextAlignment.MiddleLeft: return TextFormatFlags.VerticalCenter | TextFormatFlags.Left;
                case TextAlignment.MiddleCenter: return TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter;
                case TextAlignment.BottomCenter: return TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
                // Alignments other than the four above fall back to top-left here, so MiddleRight,
                // for example, draws left-aligned.
                default: return TextFormatFlags.Top | TextFormatFlags.Left;
            }
        }

        /// <summary>The bottom-right corner of the control and its inner controls.</summary>
        internal Size Extent()
        {
            int w = Location.X + Size.Width, h = Location.Y + Size.Height;
            foreach (XRControl c in Controls) { Size e = c.Extent(); w = System.Math.Max(w, Location.X + e.Width); h = System.Math.Max(h, Location.Y + e.Height); }
            return new Size(w, h);
        }
    }
}
