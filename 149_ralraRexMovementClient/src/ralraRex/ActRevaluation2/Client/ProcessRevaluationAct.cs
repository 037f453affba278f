/*
 * Processes a revaluation act and then the movement based on it. After the act is processed, the
 * linked movement is looked up by the act's guid and, when one exists, is processed through
 * ProcessMovement.Execute with the same grid controller.
 */
using System;
using System.Data;

using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Movement.Client;
using ralraRex.Gardelia;

namespace ralraRex.ActRevaluation2.Client
{
	/// <summary>
	/// Провести акт переоценки.
	/// </summary>
	public class ProcessRevaluationAct : InventorySessionLock
	{
		protected override void InnerExecute(IGridController gridController, DataRow row)
		{
			ActRevaluation2Controller actGridController = new ActRevaluation2Controller(gridController);

			DataRowItem dataRowItem = new DataRowItem(gridController, row);
			actGridController.Proc(dataRowItem);

			MovementController movementGridController = new MovementController(gridController);
			// A null result means no movement is based on this act, so only the act is processed.
			Int64? idMovement = movementGridController.GetMovementIdByDocumentBaseId(dataRowItem.Guid);

			if (idMovement != null)
			{
				// Only Id is replaced by the movement id. Row stays the act's row, and Execute
				// reads ID_STORE_TO, ID_MOVEMENT and ORDER_NUMBER from it.
				ProcessMovement.Execute(new DataRowItem(gridController, row) { Id = idMovement.Value }, movementGridController);
			}
		}

		protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
		{
			// Offered only for saved acts.
			return (row != null && Utils.GetString(row, "DOCUMENT_STATE") == "SAVE");
		}
	}
}
