/*
 * A grid action that opens the contract edit dialog in Added mode with no source item, and is
 * enabled whatever row is current.
 */
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.GosContract.Client
{
	public class GosContractAddAction : IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute(IGridController gridController, DataRow row)
		{
			new GosContractController(gridController).EditDialog(null, EEditMode.Added);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return true;
		}

		#endregion
	}
}
