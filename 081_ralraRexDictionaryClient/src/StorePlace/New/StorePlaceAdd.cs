/*
 * Toolbar action that opens the store place edit dialog in add mode. It is always enabled.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.StorePlace.New
{
	public class StorePlaceAdd : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			var controller = new StorePlaceController(gridController);
			// A null item is passed because add mode starts from an empty object.
			controller.EditDialog(null, EEditMode.Add);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return true;
		}
	}
}
