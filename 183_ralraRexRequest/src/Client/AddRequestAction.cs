/*
 * Grid action that opens the request editor in insert mode, wrapping the current grid row in a
 * DataRowItem for the controller. It is always enabled, even when the row is null.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Request.Client
{
    public class AddRequestAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
            RequestObjectController controller = new RequestObjectController(gridController);
            controller.Edit(new DataRowItem(gridController, row), EEditMode.InsertNew);
        }

        public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            return true;
        }
    }
}
