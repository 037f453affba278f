// Stand-in for the DevExpress enum DevExpress.Utils.Win.PopupToolWindowAnimation: how a flyout panel appears.
namespace DevExpress.Utils.Win
{
    public enum PopupToolWindowAnimation { None }
}
