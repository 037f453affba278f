/*
 * Toolbar action that opens the store place dialog in edit mode for the current row.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.StorePlace.New
{
	public class StorePlaceEdit : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			var controller = new StorePlaceController(gridController);
			controller.EditDialog(new DataRowItem(gridController, row), EEditMode.Edit);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// Disabled when no row is current.
			return row != null;
		}
	}
}
