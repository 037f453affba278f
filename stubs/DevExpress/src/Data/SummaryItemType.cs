// Stand-in for the DevExpress enum DevExpress.Data.SummaryItemType: the aggregate of a summary item.
namespace DevExpress.Data
{
    public enum SummaryItemType { None, Sum }
}
