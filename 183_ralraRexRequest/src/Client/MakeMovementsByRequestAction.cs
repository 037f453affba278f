/*
 * Grid action that asks RequestObjectController to create movements from the selected request.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Request.Client
{
    public class MakeMovementsByRequestAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
            RequestObjectController controller = new RequestObjectController(gridController);

            controller.MakeMovementsByRequest(new DataRowItem(gridController, row));
        }

        public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            // Enabled only for PROC rows; rows in SAVE or DEL state leave it disabled.
            return row.GetString("DOC_STATE") == "PROC";
        }
    }
}
