// Stand-in for the DevExpress enum DevExpress.XtraBars.BarItemEventFireMode: when a bar item's events fire.
namespace DevExpress.XtraBars
{
    public enum BarItemEventFireMode { Default, Immediate }
}
