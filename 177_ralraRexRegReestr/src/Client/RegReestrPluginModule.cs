/*
 * Plugin entry point: Execute creates a RegReestrListController and opens it in view mode with a
 * null argument.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.RegReestr.Client
{
	public class RegReestrPluginModule : IPluginModule
	{

		public void Execute()
		{
			RegReestrListController Controller = new RegReestrListController();
			Controller.Edit(null, EEditMode.View);
		}
	}
}
