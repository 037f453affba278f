// Stand-in for DevExpress.LookAndFeel.UserLookAndFeel: the paint style and skin of a control (the
// stand-in controls paint in the WinForms style).
namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public bool UseWindowsXPTheme { get; set; }

        public void SetWindowsXPStyle() { Style = LookAndFeelStyle.Flat; UseWindowsXPTheme = true; UseDefaultLookAndFeel = false; }
    }
}
