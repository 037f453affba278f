/*
 * Plugin entry point whose Execute opens an edit dialog through
 * LgotaRecipeSettingsObjectController.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Client.Core.LgotaRecipeSettings
{
    public class LgotaRecipeSettingsPluginModule : IPluginModule
    {
        public void Execute()
        {
            var dialog = new LgotaRecipeSettingsObjectController();
            // No data row is passed, and the dialog opens read-only.
            dialog.EditDialog((DataRowItem)null, EEditMode.ReadOnly);
        }
    }
}
