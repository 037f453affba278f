// Stand-in for the DevExpress enum DevExpress.Utils.Locations: a side of a control.
namespace DevExpress.Utils
{
    public enum Locations { Default, Right }
}
