/*
 * Grid action that opens the selected contract in the edit dialog in Edit mode and selects its row
 * again by guid afterwards. It is disabled when no row is selected or when IsContractLgota is
 * true.
 */
using System.Data;

using System.Windows.Forms;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Contracts.Client.Contract
{
	/// <summary>
	/// Действие Редактирования контракта с отображением справочника
	/// </summary>
	public class ContractsEdit : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
            ContractsWithGoodsController controller = new ContractsWithGoodsController(gridController);

			DataRowItem tag = new DataRowItem(gridController, row);

			controller.EditDialog(tag, EEditMode.Edit);

			((GridController)gridController).SelectRowByGuid(tag.Guid);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
            ContractsController bl = new ContractsController();

			bool res = !bl.IsContractLgota(row);

			// Both conditions must hold. ContractsProlongate also calls this Execute directly.
			return (row != null) && (res);
	    }
	}
}
