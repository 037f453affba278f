/*
 * Grid action, enabled only when the row's DOCUMENT_STATE is "PROC", that opens a
 * StoreMovementForm for the selected row's guid, passing the fixed value 29 as the first argument.
 */
using ralraRex.Client.Core;
using ralraRex.MetaData.Core;
using System;
using System.Data;
namespace ralraRex.Production.Client
{
	public class ProductionMovement : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
            Guid rowGuid = gridController.RowGuid(row);
            StoreMovementForm storeMovementForm = new StoreMovementForm();
            storeMovementForm.ShowDocument(29L, rowGuid);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return ralraRex.MetaData.Core.Utils.GetString(row, "DOCUMENT_STATE") == "PROC";
		}
	}
}
