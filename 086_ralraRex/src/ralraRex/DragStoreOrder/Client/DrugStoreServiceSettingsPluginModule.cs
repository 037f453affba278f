/*
 * Opens the settings editor by calling Edit with no row in Modify mode; the controller's Load
 * ignores both.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.DragStoreOrder.Client
{
    public class DrugStoreServiceSettingsPluginModule : IPluginModule
    {
        public void Execute()
        {
            var controller = new DrugStoreServiceSettingsController();
            controller.Edit(null, EEditMode.Modify);
        }
    }
}
