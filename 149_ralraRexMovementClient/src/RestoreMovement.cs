/*
 * Grid action that restores a deleted movement through MovementController, within the inventory
 * session lock base class.
 */
using System;
using System.Data;

using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Movement.Server;
using ralraRex.Gardelia;

namespace ralraRex.Movement.Client
{
	/// <summary>
	/// Восстановление документа из контейнера удаленных.
	/// </summary>
	public class RestoreMovement : InventorySessionLock
	{
		protected override void InnerExecute(IGridController gridController, DataRow row)
		{
			MovementController movementController = new MovementController(gridController);
			movementController.Restore(new DataRowItem(gridController, row));
		}

		protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
		{
			if(row == null)
			{
				return false;
			}

			String state = Utils.GetString(row, "DOCUMENT_STATE");
			// Only documents in state DEL can be restored.
			return state.Equals("DEL");
		}
	}
}
