/*
 * Module that opens RequestWaitingController's editor in modify mode on a DataRowItem built
 * without a grid or a row.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Request.Client
{
    public class RequestWaitingRemoveModule : IPluginModule
    {
        public void Execute()
        {
            RequestWaitingController requestWaitingController = new RequestWaitingController();

            requestWaitingController.Edit(new DataRowItem(), EEditMode.Modify);
        }
    }
}
