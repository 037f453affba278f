// Stand-in for DevExpress.XtraGrid.Columns.OptionsColumnFilter: the filter options of a grid column.
namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumnFilter
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowAutoFilter { get; set; } = true;
        public bool ImmediateUpdateAutoFilter { get; set; } = true;
    }
}
