// Stand-in for the DevExpress enum DevExpress.Utils.HorzAlignment: horizontal text alignment.
namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }
}
