using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.SyteTor.Client
{
	/// <summary>
	/// Adds an entry to the price list selected in the list's first grid.
	/// </summary>
	public class PriceListItemAdd : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			new PriceListItemController(gridController, gridController.PluginForm.Grid(0).RowId()).Edit(null, EEditMode.Add);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return gridController.PluginForm.Grid(0).RowId() > 0;
		}
	}
}
