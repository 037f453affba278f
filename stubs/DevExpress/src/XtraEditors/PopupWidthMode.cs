// Stand-in for the DevExpress enum DevExpress.XtraEditors.PopupWidthMode: how wide a popup is.
namespace DevExpress.XtraEditors
{
    public enum PopupWidthMode { Default, ContentWidth }
}
