// Stand-in for DevExpress.Utils.BaseToolTipItem: an item of a SuperToolTip.
namespace DevExpress.Utils
{
    public class BaseToolTipItem
    {
        public string Text { get; set; } = "";
        public DefaultBoolean AllowHtmlText { get; set; }
    }
}
