/*
 * Grid action, always enabled, that opens the contract edit dialog in Add mode through
 * ContractsWithGoodsController, seeded with a blank DataRowItem rather than the selected row.
 */
using System.Data;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Contracts.Client.Contract
{
	/// <summary>
	/// Действие Добавления нового контракта с пустым справочником
	/// </summary>
	public class ContractsAdd : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
            // The controller is built from the grid alone, so no contractor is preset.
            ContractsWithGoodsController controller = new ContractsWithGoodsController(gridController);

			DataRowItem tag = new DataRowItem(0, System.Guid.Empty, string.Empty, string.Empty);

			controller.EditDialog(tag, EEditMode.Add);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return true;
		}
	}
}
