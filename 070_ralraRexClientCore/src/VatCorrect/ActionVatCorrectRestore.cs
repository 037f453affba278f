/*
 * Restores a VAT correction whose DOC_STATE is DEL, then reloads the grid. It reverses the delete
 * action, which is offered for SAVE rows.
 */
using ralraRex.MetaData.Core;
using System.Data;
using System.Text;

namespace ralraRex.Client.Core.VatCorrect
{
    public class ActionVatCorrectRestore : IPluginGridAction
    {
        public void Execute(IGridController grid, DataRow row)
        {
            var bl = new VAT_CORRECT_BL();
            bl.Restore(grid.RowGuid());
            grid.RefreshData();
        }

        public bool IsEnabled(IGridController grid, DataRow row)
        {
            if (grid == null || row == null) return false;

            var docState = Utils.GetString(row, "DOC_STATE");

            // The comparison is case-sensitive, so any other value disables restore.
            return docState == "DEL";
        }
    }
}
