// Stand-in for the DevExpress enum DevExpress.XtraBars.BarItemVisibility: when a bar item shows.
namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInRuntime }
}
