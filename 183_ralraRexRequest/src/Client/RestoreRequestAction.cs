/*
 * Grid action that restores the selected request through RequestObjectController and then
 * refreshes its row by GUID.
 */
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Request.Client
{
    public class RestoreRequestAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
            RequestObjectController controller = new RequestObjectController(gridController);
            controller.Restore(new DataRowItem(gridController, row));
            gridController.RefreshRow(gridController.RowGuid(row));
        }

        public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            // Only rows in DEL state qualify, and that state disables the delete, process and
            // export actions.
            return row.GetString("DOC_STATE") == "DEL";
        }
    }
}
