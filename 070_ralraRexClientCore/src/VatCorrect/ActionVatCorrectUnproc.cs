/*
 * Reverses processing for a row in PROC state, then refreshes only that row rather than reloading
 * the grid.
 */
using ralraRex.MetaData.Core;
using System.Data;
using System.Text;

namespace ralraRex.Client.Core.VatCorrect
{
    public class ActionVatCorrectUnproc : IPluginGridAction
    {
        public void Execute(IGridController grid, DataRow row)
        {
            var bl = new VAT_CORRECT_BL();
            bl.Unproc(grid.RowGuid());
            // RowGuid is read again after Unproc, so the refresh targets whichever row the grid
            // reports as current at that moment.
            grid.RefreshRow(grid.RowGuid());
        }

        public bool IsEnabled(IGridController grid, DataRow row)
        {
            if (grid == null || row == null) return false;

            var docState = Utils.GetString(row, "DOC_STATE");

            return docState == "PROC";
        }
    }
}
