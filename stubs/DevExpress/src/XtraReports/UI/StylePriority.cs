// Stand-in for DevExpress.XtraReports.UI.StylePriority: which of a control's own settings win over its style.
namespace DevExpress.XtraReports.UI
{
    public class StylePriority
    {
        public bool UsePadding { get; set; } = true;
        public bool UseTextAlignment { get; set; } = true;
    }
}
