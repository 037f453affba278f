// Stand-in for the DevExpress enum DevExpress.Utils.FormatType: how a value is formatted for display.
namespace DevExpress.Utils
{
    public enum FormatType { None, Numeric, DateTime, Custom }
}
