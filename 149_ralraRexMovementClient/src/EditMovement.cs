/*
 * Grid action that opens the selected movement in the editor in EDIT mode, through the inventory
 * session lock base class.
 */
using System.Data;

using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Movement.BusinessObjects;
using ralraRex.Gardelia;

namespace ralraRex.Movement.Client
{
	/// <summary>
	/// Изменить.
	/// </summary>
	public class EditMovement : InventorySessionLock
	{
		protected override void InnerExecute(IGridController gridController, DataRow row)
		{
			MovementController movementController = new MovementController(gridController);
			movementController.Edit(new DataRowItem(gridController, row), EEditMode.EDIT);
		}

		protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
		{
			// Needs a selected row; the state is not checked here.
			return row != null;
		}
	}
}
