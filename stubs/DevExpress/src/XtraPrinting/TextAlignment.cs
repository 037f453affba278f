// Stand-in for the DevExpress enum DevExpress.XtraPrinting.TextAlignment: text alignment in a report control.
namespace DevExpress.XtraPrinting
{
    public enum TextAlignment { TopLeft, TopCenter, MiddleLeft, MiddleCenter, BottomCenter }
}
