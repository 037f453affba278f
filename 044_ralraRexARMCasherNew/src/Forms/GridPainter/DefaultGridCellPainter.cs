/*
 * Gives cell painters the object bound to the painted row, or null for the header row, whose row
 * index is negative.
 */
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Forms.GridPainter
{
    public class DefaultGridCellPainter
    {
        protected static object GetItem(DataGridView view, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0)
                return null;

            DataGridViewRow row = view.Rows[e.RowIndex];
            return row.DataBoundItem;
        }
    }
}
