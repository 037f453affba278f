// Stand-in for the DevExpress enum DevExpress.Utils.Win.PopupToolWindowAnchor: where a flyout panel pops up.
namespace DevExpress.Utils.Win
{
    public enum PopupToolWindowAnchor { Default }
}
