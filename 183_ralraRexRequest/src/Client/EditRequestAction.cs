/*
 * Grid action that opens the selected request in RequestObjectController's editor in modify mode.
 */
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
namespace ralraRex.Request.Client
{
    public class EditRequestAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
            RequestObjectController controller = new RequestObjectController(gridController);
            controller.Edit(new DataRowItem(gridController, row), EEditMode.Modify);
        }

        public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            // Enabled whenever a row exists, whatever its DOC_STATE, unlike the delete, process
            // and restore actions, which test that column.
            return row != null;
        }
    }
}
