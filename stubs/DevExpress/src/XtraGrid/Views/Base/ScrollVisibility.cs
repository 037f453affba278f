// Stand-in for the DevExpress enum DevExpress.XtraGrid.Views.Base.ScrollVisibility: when a grid scroll bar shows.
namespace DevExpress.XtraGrid.Views.Base
{
    public enum ScrollVisibility { Auto, Always, Never }
}
