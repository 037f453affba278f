/*
 * Toolbar action that asks StorePlaceController to restore the current store place.
 */
using System;
using System.Data;
using ralraRex.Dictionary.Client;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.StorePlace.New
{
	public class StorePlaceRestore : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			var controller = new StorePlaceController(gridController);
			controller.Restore(new DataRowItem(gridController, row));
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// Enabled only for a present row that has a deletion date. The delete action uses the
			// opposite test.
			return row != null && Utils.GetDate(row, "DATE_DELETED") != DateTime.MinValue;
		}
	}
}
