/*
 * Deletes the selected VAT correction through its business layer, then reloads the grid. It is
 * offered only when the row's DOC_STATE is exactly SAVE.
 */
using ralraRex.MetaData.Core;
using System.Data;
using System.Text;

namespace ralraRex.Client.Core.VatCorrect
{
    public class ActionVatCorrectDelete : IPluginGridAction
    {
        public void Execute(IGridController grid, DataRow row)
        {
            var bl = new VAT_CORRECT_BL();
            // The id comes from the grid's current row, not from the row argument.
            bl.Delete(grid.RowGuid());
            grid.RefreshData();

        }

        public bool IsEnabled(IGridController grid, DataRow row)
        {
            if (grid == null || row == null) return false;

            var docState = Utils.GetString(row, "DOC_STATE");

            return docState == "SAVE";
        }
    }
}
