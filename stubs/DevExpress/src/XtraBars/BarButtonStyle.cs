// Stand-in for the DevExpress enum DevExpress.XtraBars.BarButtonStyle: the kind of bar button.
namespace DevExpress.XtraBars
{
    public enum BarButtonStyle { Default, Check, DropDown }
}
