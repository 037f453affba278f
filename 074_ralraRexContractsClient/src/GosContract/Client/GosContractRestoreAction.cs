/*
 * A grid action that restores each selected contract row whose DATE_DELETED is set, then refreshes
 * the grid once. A row counts as deleted when DATE_DELETED differs from DateTime.MinValue. The
 * action is enabled if any selected row qualifies, and Execute skips the rows that do not.
 */
using System;
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.GosContract.Client
{
	public class GosContractRestoreAction : IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute(IGridController gridController, DataRow row)
		{
			var controller = new GosContractController();
			foreach (DataRow selectedRow in gridController.SelectedRows())
			{
				if (IsEnabled(selectedRow))
				{
					controller.Restore(new DataRowItem(gridController, selectedRow));
				}
			}

			gridController.RefreshData();
		}

		private bool IsEnabled(DataRow row)
		{
			var deleted = Utils.GetDate(row, "DATE_DELETED");

			return deleted != DateTime.MinValue;
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			foreach (DataRow selectedRow in gridController.SelectedRows())
			{
				if (IsEnabled(selectedRow)) return true;
			}

			return false;
		}

		#endregion
	}
}
