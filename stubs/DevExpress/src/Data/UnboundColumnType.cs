// Stand-in for the DevExpress enum DevExpress.Data.UnboundColumnType: the value type of a column not bound to a field.
namespace DevExpress.Data
{
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}
