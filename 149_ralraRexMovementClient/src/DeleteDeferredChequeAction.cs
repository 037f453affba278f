/*
 * Grid action that deletes the deferred cheque linked to a movement, then reloads the grid.
 */
using System;
using System.Data;

using ralraRex.MetaData.Core;
using ralraRex.Movement.Server;

namespace ralraRex.Movement.Client
{
	/// <summary>
	/// Удаляет отложенный чек.
	/// </summary>
	public class DeleteDeferredChequeAction : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			MOVEMENT_BL bl = new MOVEMENT_BL();
			bl.DeleteDeferredCheque(gridController.RowId(row));
			gridController.RefreshData();
		}

		public Boolean IsEnabled(IGridController gridController, DataRow row)
		{
			// Needs only a linked cheque; the document state is not checked.
			return row != null && row["ID_CHEQUE_GLOBAL"] != System.DBNull.Value;
		}
	}
}
