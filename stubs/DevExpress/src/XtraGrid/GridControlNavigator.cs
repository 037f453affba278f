// Stand-in for DevExpress.XtraGrid.GridControlNavigator: the record navigator a grid can show below its
// rows (the stand-in grid does not show it).
using System.Windows.Forms;

namespace DevExpress.XtraGrid
{
    public class GridControlNavigator : Control
    {
    }
}
