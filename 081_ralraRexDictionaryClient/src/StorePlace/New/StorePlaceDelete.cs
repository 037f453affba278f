/*
 * Toolbar action that asks StorePlaceController to delete the current store place.
 */
using System;
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.StorePlace.New
{
	public class StorePlaceDelete : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			var controller = new StorePlaceController(gridController);
			controller.Delete(new DataRowItem(gridController, row));
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// Enabled only for a present row whose DATE_DELETED still reads as DateTime.MinValue.
			// The restore action uses the opposite test, so at most one of the two is enabled for
			// any row.
			return row != null && Utils.GetDate(row, "DATE_DELETED") == DateTime.MinValue;
		}
	}
}
