// Stand-in for the DevExpress enum DevExpress.XtraEditors.Controls.BestFitMode: how a lookup popup is fitted.
namespace DevExpress.XtraEditors.Controls
{
    public enum BestFitMode { None, BestFitResizePopup }
}
