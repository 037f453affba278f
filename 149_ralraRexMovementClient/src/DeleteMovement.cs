/*
 * Grid action that deletes a movement through MovementController. IsEnabled decides who may delete
 * it in each state.
 */
using System;
using System.Data;

using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Movement.BusinessObjects;

namespace ralraRex.Movement.Client
{
	/// <summary>
	/// Удалить.
	/// </summary>
	public class DeleteMovement : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			MovementController movementController = new MovementController(gridController);
			movementController.Delete(new DataRowItem(gridController, row));
		}

		public Boolean IsEnabled(IGridController gridController, DataRow row)
		{
			if(row == null)
			{
				return false;
			}

			String state = Utils.GetString(row, "DOCUMENT_STATE");
			Boolean externalStoreLock = Utils.GetBool(row, "EXTERNAL_STORE_LOCK");

			// A saved movement can be deleted unless its external store lock is set.
			if (state.Equals("SAVE") && !externalStoreLock)
			{
				return true;
			}

			// SWE documents can always be deleted.
			if (state.Equals("SWE"))
			{
				return true;
			}

			if (state.Equals("SWL"))
			{
				// SWL documents need the Gspo flag or an administrator user.
				if (MovementItemUtils.Gspo || SecurityContextEx.Context.User.Is_admin)
				{
					return true;
				}
			}

			return false;
		}
	}
}
