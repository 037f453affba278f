/*
 * Grid action that opens the edit dialog in copy mode for the selected row. The controller's Load
 * then reads that row's id with the copy flag set. It is enabled only when a row is selected.
 */
using System.Data;

using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.GosContract.Client
{
	public class GosContractFundingSourceCopy : IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute(IGridController gridController, DataRow row)
		{
			GosContractFundingSourceController controller = new GosContractFundingSourceController(gridController);
			controller.EditDialog(new DataRowItem(gridController, row), EEditMode.Copy);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return row != null;
		}

		#endregion
	}
}
