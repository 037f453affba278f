/*
 * Toolbar action that opens the store place dialog in copy mode, seeded from the current row.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.StorePlace.New
{
	public class StorePlaceCopy : IPluginGridAction
	{	
		public void Execute(IGridController gridController, DataRow row)
		{
			var controller = new StorePlaceController(gridController);
			controller.EditDialog(new DataRowItem(gridController, row), EEditMode.Copy);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// Disabled when no row is current, because copy needs a source row.
			return row != null;
		}
	}
}
