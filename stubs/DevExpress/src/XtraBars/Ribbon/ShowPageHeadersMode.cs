// Stand-in for the DevExpress enum DevExpress.XtraBars.Ribbon.ShowPageHeadersMode: when ribbon page headers show.
namespace DevExpress.XtraBars.Ribbon
{
    public enum ShowPageHeadersMode { Default, ShowOnMultiplePages }
}
