using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.SyteTor.Client
{
	/// <summary>
	/// Opens the selected entry of the price list selected in the list's first grid.
	/// </summary>
	public class PriceListItemEdit : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			new PriceListItemController(gridController, gridController.PluginForm.Grid(0).RowId())
				.Edit(new DataRowItem(gridController, row), EEditMode.UpdateRecord);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return row != null;
		}
	}
}
