// Stand-in for DevExpress.XtraGrid.OptionsLayoutGrid: what a saved grid layout restores.
using DevExpress.Utils;

namespace DevExpress.XtraGrid
{
    public class OptionsLayoutGrid
    {
        public OptionsColumnLayout Columns { get; } = new OptionsColumnLayout();
    }
}
