/*
 * Grid action that adds a contract already bound to a contractor and works only inside the plugin
 * form whose mnemocode is CONTRACTOR. Both methods take the contractor id from the current row of
 * that form's first grid. IsEnabled requires the id to be positive, and Execute throws when it is
 * zero before it opens the Add dialog with that contractor preset.
 */
using System;
using System.Data;

using System.Windows.Forms;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;


namespace ralraRex.Contracts.Client.Contract
{
	/// <summary>
	/// Действие Добавления нового контракта с указанием Контрагента
	/// </summary>
	public class ContractsAddWithContractor : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			IPluginForm form = gridController.PluginForm;

			long id_contractor = 0;

			if (form.MetaPlugin.Mnemocode == "CONTRACTOR")
				id_contractor = form.Grid(0).RowId();

			if (id_contractor == 0)
				throw new Exception("Не указан контрагент");

			ContractsWithGoodsController controller = new ContractsWithGoodsController(gridController, id_contractor);

			DataRowItem tag = new DataRowItem(0, System.Guid.Empty, string.Empty, string.Empty);

			controller.EditDialog(tag, EEditMode.Add);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			IPluginForm form = gridController.PluginForm;

			return form.MetaPlugin.Mnemocode == "CONTRACTOR" &&
				form.Grid(0).RowId() > 0;
		}
	}
}
