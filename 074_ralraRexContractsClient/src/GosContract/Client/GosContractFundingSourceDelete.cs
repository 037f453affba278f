/*
 * Grid action that deletes the selected funding source through the controller, which runs the
 * lockable delete and then refreshes the grid.
 */
using System;
using System.Data;

using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.GosContract.Client
{
	public class GosContractFundingSourceDelete : IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute(IGridController gridController, DataRow row)
		{
			GosContractFundingSourceController controller = new GosContractFundingSourceController(gridController);
			controller.Delete(new DataRowItem(gridController, row));
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// Offered only for a selected row that is not yet marked deleted, which is the mirror
			// of the restore action's check.
			return row != null && row.GetDate("DATE_DELETED") == DateTime.MinValue;
		}

		#endregion
	}
}
