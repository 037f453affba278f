/*
 * Grid action that opens the selected row in RequestOperationalObjectController's editor in modify
 * mode. It is enabled for any non-null row and makes no state check.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Request.Client
{
    public class EditRequestOperationalAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
            RequestOperationalObjectController controller = new RequestOperationalObjectController(gridController);
            controller.Edit(new DataRowItem(gridController, row), EEditMode.Modify);
        }

        public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            return row != null;
        }
    }
}
