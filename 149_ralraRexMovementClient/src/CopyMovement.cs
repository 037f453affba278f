/*
 * Grid action that opens the movement editor in COPY mode, seeded from the selected row, through
 * the inventory session lock base class.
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
	/// Добавить там-же.
	/// </summary>
	public class CopyMovement : InventorySessionLock
	{
		protected override void InnerExecute(IGridController gridController, DataRow row)
		{
			MovementController movementController = new MovementController(gridController);
			movementController.Edit(new DataRowItem(gridController, row), EEditMode.COPY);
		}

		protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
		{
			// Needs a selected row, since the copy is built from it.
			return row != null;
		}
	}
}
