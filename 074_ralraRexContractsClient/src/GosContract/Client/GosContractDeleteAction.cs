/*
 * A grid action that deletes each selected contract row that is not already deleted and has a zero
 * ADD_SUM, then refreshes the grid once. The action is enabled when at least one selected row
 * passes that test. Execute applies the same test, so it skips the other rows instead of failing
 * on them.
 */
using System;
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.GosContract.Client
{
	public class GosContractDeleteAction : IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute(IGridController gridController, DataRow row)
		{
			var controller = new GosContractController();
			foreach (DataRow selectedRow in gridController.SelectedRows())
			{
				if (IsEnabled(selectedRow))
				{
					controller.Delete(new DataRowItem(gridController, selectedRow));
				}
			}

			gridController.RefreshData();
		}

		private bool IsEnabled(DataRow row)
		{
			var deleted = Utils.GetDate(row, "DATE_DELETED");

			var sum = Utils.GetDecimal(row, "ADD_SUM");
			
			// A DateTime.MinValue date counts as not deleted.
			return (deleted == DateTime.MinValue) && (sum == 0);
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
