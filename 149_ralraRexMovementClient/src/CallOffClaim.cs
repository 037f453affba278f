/*
 * Grid action that withdraws the quality claim on a processed movement, on the server and then in
 * the grid row.
 */
using System;
using System.Data;

using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.Movement.Server;

namespace ralraRex.Movement.Client
{
	/// <summary>
	/// Снять претензию по качеству.
	/// </summary>
	public class CallOffClaim : IPluginGridAction
	{
		private MOVEMENT_BL bl = new MOVEMENT_BL();

		public void Execute(IGridController gridController, DataRow row)
		{
			Guid idMovementGlobal = Utils.GetGuid(row, "ID_MOVEMENT_GLOBAL");
			bl.SetMovementClaim(idMovementGlobal, false);
			// The row is updated locally with no grid refresh, so IsEnabled sees the cleared flag
			// at once.
			row["IS_CLAIM"] = false;
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// Offered only for processed movements that carry a claim and whose RPL flag is off.
			return row != null && Utils.GetString(row, "DOCUMENT_STATE") == "PROC" && Utils.GetBool(row, "IS_CLAIM") && !Utils.GetBool(row, "RPL");
		}
	}
}
