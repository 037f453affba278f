/*
 * Grid action that processes the selected request through RequestObjectController, then refreshes
 * its row by GUID so the new state appears.
 */
using System.Text;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Request.Client
{
    public class ProcRequestAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
            RequestObjectController controller = new RequestObjectController(gridController);
            controller.Proc(new DataRowItem(gridController, row));
            gridController.RefreshRow(gridController.RowGuid(row));
        }

        public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            // Only SAVE rows can be processed; UnprocRequestAction is the counterpart and is
            // enabled for PROC rows.
            return row.GetString("DOC_STATE") == "SAVE";
        }
    }
}
