/*
 * Plugin entry point that creates a settings controller and opens its edit dialog in browse mode,
 * with no row.
 */
using ralraRex.MetaData.Core;

namespace ralraRex.RecipeAPI.Server.Settings
{
	public class RetailRecipeSettingsPluginModule : IPluginModule
	{
		#region IPluginModule Members

		public void Execute()
		{
			RetailRecipeSettingsObjectController objectController = new RetailRecipeSettingsObjectController();
			objectController.EditDialog(null, EEditMode.Browse);
		}

		#endregion
	}
}
