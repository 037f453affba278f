/*
 * Grid action that restores a deleted funding source through the controller's lockable Restore and
 * then refreshes the grid.
 */
using System;
using System.Data;

using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.GosContract.Client
{
	public class GosContractFundingSourceRestore : IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute(IGridController gridController, DataRow row)
		{
			GosContractFundingSourceController controller = new GosContractFundingSourceController(gridController);
			controller.Restore(new DataRowItem(gridController, row));
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// Offered only for a selected row whose DATE_DELETED holds a real date, so active rows
			// cannot be restored.
			return row != null && row.GetDate("DATE_DELETED") != DateTime.MinValue;
		}

		#endregion
	}
}
