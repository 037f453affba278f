// Stand-in for DevExpress.XtraGrid.Views.BandedGrid.OptionsBand: what the user may do with a band.
namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class OptionsBand
    {
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool FixedWidth { get; set; }
    }
}
