// Stand-in for the DevExpress enum DevExpress.Utils.WordWrap: text wrapping.
namespace DevExpress.Utils
{
    public enum WordWrap { Default, Wrap, NoWrap }
}
