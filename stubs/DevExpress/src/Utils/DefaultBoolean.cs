// Stand-in for the DevExpress enum DevExpress.Utils.DefaultBoolean: a three-state switch that can defer to the default.
namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
}
