/*
 * Processes the selected VAT correction and reloads the grid. It is allowed only while DOC_STATE
 * equals SAVE, the same state that permits deletion.
 */
using ralraRex.MetaData.Core;
using System.Data;
using System.Text;

namespace ralraRex.Client.Core.VatCorrect
{
    public class ActionVatCorrectProc : IPluginGridAction
    {
        public void Execute(IGridController grid, DataRow row)
        {
            var bl = new VAT_CORRECT_BL();
            bl.Proc(grid.RowGuid());
            grid.RefreshData();
        }

        public bool IsEnabled(IGridController grid, DataRow row)
        {
            // A missing grid or row disables the action instead of failing.
            if (grid == null || row == null) return false;

            var docState = Utils.GetString(row, "DOC_STATE");

            return docState == "SAVE";
        }
    }
}
