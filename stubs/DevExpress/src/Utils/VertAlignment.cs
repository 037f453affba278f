// Stand-in for the DevExpress enum DevExpress.Utils.VertAlignment: vertical text alignment.
namespace DevExpress.Utils
{
    public enum VertAlignment { Default, Top, Center, Bottom }
}
