// Stand-in for the DevExpress enum DevExpress.XtraBars.Ribbon.RibbonPageGroupState: a ribbon group's state.
namespace DevExpress.XtraBars.Ribbon
{
    public enum RibbonPageGroupState { Auto, Expanded }
}
