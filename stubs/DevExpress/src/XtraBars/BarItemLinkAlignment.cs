// Stand-in for the DevExpress enum DevExpress.XtraBars.BarItemLinkAlignment: which side a bar link keeps to.
namespace DevExpress.XtraBars
{
    public enum BarItemLinkAlignment { Default, Right }
}
