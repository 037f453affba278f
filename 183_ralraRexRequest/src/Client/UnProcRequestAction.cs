/*
 * Grid action that reverses processing of the selected request through RequestObjectController and
 * refreshes the row by its GUID.
 */
using System.Text;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Request.Client
{
    public class UnprocRequestAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
            RequestObjectController controller = new RequestObjectController(gridController);
            controller.UnProc(new DataRowItem(gridController, row));
            gridController.RefreshRow(gridController.RowGuid(row));
        }

        public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            // Enabled only in PROC state, the opposite of ProcRequestAction, which needs SAVE.
            return row.GetString("DOC_STATE") == "PROC";
        }
    }
}
