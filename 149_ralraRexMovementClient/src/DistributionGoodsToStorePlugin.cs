/*
 * Plugin module that opens the store selection form for distributing goods and waits until it is
 * closed.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Movement.Client.Forms;

namespace ralraRex.Movement.Client
{
	/// <summary>
	/// Распределение товара по складам.
	/// </summary>
	public class DistributionGoodsToStorePlugin : IPluginModule
	{
		public void Execute()
		{
			using (var form = new SelectStores4DistributionForm())
			{
				form.ShowDialog();
			}
		}
	}
}
