/*
 * Grid action that copies the selected contract. It wraps the row in a DataRowItem and opens the
 * edit dialog in Copy mode, then selects the grid row that matches tag.Guid.
 */
using System.Data;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Contracts.Client.Contract
{
	/// <summary>
	/// Действие Копирует контракт с отображением справочника
	/// </summary>
	public class ContractsCopy : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
            ContractsWithGoodsController controller = new ContractsWithGoodsController(gridController);

			DataRowItem tag = new DataRowItem(gridController, row);

			controller.EditDialog(tag, EEditMode.Copy);

			((GridController)gridController).SelectRowByGuid(tag.Guid);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// Enabled only when a row is selected.
			return (row != null);
		}
	}
}
