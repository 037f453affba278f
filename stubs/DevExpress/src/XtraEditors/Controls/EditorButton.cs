// Stand-in for DevExpress.XtraEditors.Controls.EditorButton: a button of a ButtonEdit; the editor
// shows it as a small WinForms button and raises ButtonClick when it is pressed.
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    public class EditorButton
    {
        private bool visible = true, enabled = true;
        private string caption = "";

        internal event System.EventHandler Changed;

        public EditorButton() : this(ButtonPredefines.Ellipsis) { }

        public EditorButton(ButtonPredefines kind) { Kind = kind; Width = -1; }

        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            EditorButtonImageOptions imageOptions, KeyShortcut shortcut, SerializableAppearanceObject appearance,
            SerializableAppearanceObject appearanceHovered, SerializableAppearanceObject appearancePressed,
            SerializableAppearanceObject appearanceDisabled, string toolTip, object tag, SuperToolTip superTip, ToolTipAnchor toolTipAnchor)
        {
            // The toolTip, tag, superTip, toolTipAnchor and the four appearance arguments are
            // ignored in this stub, while DevExpress keeps them in the button's ToolTip, Tag,
            // SuperTip, ToolTipAnchor and appearance properties.
            Kind = kind; this.caption = caption ?? ""; Width = width; this.enabled = enabled; this.visible = visible; IsLeft = isLeft;
            ImageOptions = imageOptions ?? new EditorButtonImageOptions(); Shortcut = shortcut;
        }

        private void OnChanged() { Changed?.Invoke(this, System.EventArgs.Empty); }

        public ButtonPredefines Kind { get; set; }
        public string Caption { get { return caption; } set { caption = value ?? ""; OnChanged(); } }
        public int Width { get; set; }
        public bool Visible { get { return visible; } set { visible = value; OnChanged(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; OnChanged(); } }
        public bool IsLeft { get; set; }
        public KeyShortcut Shortcut { get; set; }
        public EditorButtonImageOptions ImageOptions { get; private set; } = new EditorButtonImageOptions();
        public Image Image { get { return ImageOptions.Image; } set { ImageOptions.Image = value; OnChanged(); } }

        /// <summary>The text on the WinForms button that stands for this one.</summary>
        internal string GlyphText
        {
            get
            {
                switch (Kind)
                {
                    case ButtonPredefines.Glyph: return caption;
                    case ButtonPredefines.Combo: return "\u25BC";
                    case ButtonPredefines.Close: case ButtonPredefines.Delete: return "\u00D7";
                    case ButtonPredefines.Plus: return "+";
                    case ButtonPredefines.Right: return ">";
                    case ButtonPredefines.OpenHyperlink: return "\u2197";
                    case ButtonPredefines.Separator: return "";
                    default: return "\u2026";
                }
            }
        }
    }
}
