// Stand-in for the DevExpress enum DevExpress.XtraBars.Ribbon.RibbonVisibility: whether a ribbon shows.
namespace DevExpress.XtraBars.Ribbon
{
    public enum RibbonVisibility { Auto, Visible, Hidden }
}
