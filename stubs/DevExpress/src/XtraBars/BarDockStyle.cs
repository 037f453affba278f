// Stand-in for the DevExpress enum DevExpress.XtraBars.BarDockStyle: where a bar docks.
namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Top, Bottom }
}
