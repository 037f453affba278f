/*
 * Grid action that opens the funding-source edit dialog in insert mode through a new controller,
 * passing no source row.
 */
using System.Data;

using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.GosContract.Client
{
	public class GosContractFundingSourceAdd : IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute(IGridController gridController, DataRow row)
		{
			GosContractFundingSourceController controller = new GosContractFundingSourceController(gridController);
			controller.EditDialog(null, EEditMode.Insert);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// Enabled whether or not a row is selected.
			return true;
		}

		#endregion
	}
}
