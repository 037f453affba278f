/*
 * Grid action that sends the row's guid to the server-side KizReturnToCirculation of PRODUCTION_BL
 * when the row is in state "PROC" and has IS_KIZ set.
 */
using ralraRex.MetaData.Core;
using ralraRex.Production.Server;
using System;
using System.Data;
namespace ralraRex.Production.Client
{
	public class ProductionKizReturntoCirculationAction : IPluginGridAction
	{
		public bool IsEnabled(IGridController grid, DataRow row)
		{
			string state = ralraRex.MetaData.Core.Utils.GetString(row, "STATE");
			bool isKiz = ralraRex.MetaData.Core.Utils.GetBool(row, "IS_KIZ");
			// Both the state and the IS_KIZ flag must match, or the action stays disabled.
			return row != null && state == "PROC" && isKiz;
		}
		public void Execute(IGridController gridController, DataRow row)
		{
			PRODUCTION_BL production_bl = new PRODUCTION_BL();
			string state = ralraRex.MetaData.Core.Utils.GetString(row, "STATE");
			if (row != null && state == "PROC")
			{
				Guid id = gridController.RowGuid(row);
				production_bl.KizReturnToCirculation(id);
			}
		}
	}
}
