/*
 * Grid action that opens the edit dialog in update mode for the selected row.
 */
using System.Data;

using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.GosContract.Client
{
	public class GosContractFundingSourceEdit : IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute(IGridController gridController, DataRow row)
		{
			GosContractFundingSourceController controller = new GosContractFundingSourceController(gridController);
			controller.EditDialog(new DataRowItem(gridController, row), EEditMode.Update);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// A selected row is required, and Load in update mode still returns null if that row's
			// id is 0.
			return row != null;
		}

		#endregion
	}
}
