// Stand-in for the DevExpress enum DevExpress.LookAndFeel.LookAndFeelStyle: the paint style.
namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, Style3D, Skin }
}
