/*
 * Grid action that prolongs the current contract and opens the resulting row for editing. Execute
 * passes the current row guid to CONTRACTS_BL.ProlongateContract and refreshes the grid, so the
 * row for the guid returned through the out parameter can be loaded. It then focuses that row and
 * hands it to ContractsEdit.
 */
using System;
using System.Data;
using System.Windows.Forms;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

using ralraRex.Contracts.Server;

namespace ralraRex.Contracts.Client.Contract
{
	/// <summary>
	/// Действие продлевает контракт и открывает новый на редактирование
	/// </summary>
	public class ContractsProlongate : IPluginGridAction
	{	
		public void Execute(IGridController gridController, DataRow row)
		{
			CONTRACTS_BL bl = new CONTRACTS_BL();

			Guid oldGuid;
			bl.ProlongateContract(gridController.RowGuid(), out oldGuid);

			gridController.RefreshData();

			DataRow newRow = gridController.LoadRowByGuid(oldGuid);

			if (newRow != null)
			{
				((GridController)gridController).SetFocusedRowByGuid(newRow);

				ContractsEdit edit = new ContractsEdit();

				edit.Execute(gridController, newRow);
			}
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
            ContractsController bl = new ContractsController();

			bool res = !bl.IsContractLgota(row);

			// A row counts as not deleted when DATE_DELETED reads as DateTime.MinValue.
			return (row != null) && (Utils.GetDate(row, "DATE_DELETED") == DateTime.MinValue) && (res);
		}
	}
}
