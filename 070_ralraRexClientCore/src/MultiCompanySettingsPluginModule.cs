/*
 * Plugin entry point that opens the settings editor in edit mode, with no source row.
 */
using ralraRex.MetaData.Core;

namespace ralraRex.Client.Core
{
	public class MultiCompanySettingsPluginModule : IPluginModule
	{
		public void Execute()
		{
			var controller = new MultiCompanySettingsController();

			controller.Edit(null, EEditMode.Edit);
		}
	}
}
