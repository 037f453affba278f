// Stand-in for the DevExpress enum DevExpress.XtraBars.Docking2010.ButtonStyle: a panel button's style.
namespace DevExpress.XtraBars.Docking2010
{
    public enum ButtonStyle { PushButton }
}
