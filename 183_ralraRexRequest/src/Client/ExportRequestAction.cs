/*
 * Grid action that exports the selected request through RequestObjectController and then refreshes
 * that row by its GUID.
 */
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
namespace ralraRex.Request.Client
{
    public class ExportRequestAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
            RequestObjectController controller = new RequestObjectController(gridController);
            controller.Export(new DataRowItem(gridController, row));
            gridController.RefreshRow(gridController.RowGuid(row));
        }

        public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            // Only rows in PROC state can be exported; this is the same state that enables
            // unprocessing and making movements.
            return row.GetString("DOC_STATE") == "PROC";
        }
    }
}
