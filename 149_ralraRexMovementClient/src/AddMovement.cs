/*
 * Grid action that opens the movement editor for a new document, through the inventory session
 * lock base class.
 */
using System.Data;

using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.Movement.BusinessObjects;
using ralraRex.Gardelia;

namespace ralraRex.Movement.Client
{
	/// <summary>
	/// Добавить.
	/// </summary>
	public class AddMovement : InventorySessionLock
	{
		protected override void InnerExecute(IGridController gridController, DataRow row)
		{
			MovementController movementController = new MovementController(gridController);
			// No source row is passed, so the editor starts from an empty movement in ADD mode.
			movementController.Edit(null, EEditMode.ADD);
		}

		protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
		{
			return true;
		}
	}
}
