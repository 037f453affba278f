/*
 * Plugin entry point: Execute creates a new settings controller and opens it in Browse mode with
 * no data row.
 */
#region

using ralraRex.MetaData.Core;

#endregion

namespace ralraRex.TorviLor.Client
{
	public class TaltaliaStoreServiceSettingsPluginModule : IPluginModule 
	{
		public void Execute()
		{
			TaltaliaStoreServiceSettingsController controller=new TaltaliaStoreServiceSettingsController();
			controller.Edit(null, EEditMode.Browse);
		}
	}
}
