/*
 * Grid action that deletes the selected request through RequestObjectController. It then refreshes
 * that row, found by its row GUID, so the grid shows the changed state.
 */
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Request.Client
{
    public class DeleteRequestAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
            RequestObjectController controller = new RequestObjectController(gridController);
            controller.Delete(new DataRowItem(gridController, row));
            gridController.RefreshRow(gridController.RowGuid(row));
        }

        public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            // Offered only when DOC_STATE is exactly SAVE, so rows in PROC or DEL state keep it
            // disabled.
            return row.GetString("DOC_STATE") == "SAVE";
        }
    }
}
