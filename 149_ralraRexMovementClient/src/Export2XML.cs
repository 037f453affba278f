/*
 * Grid action that has MovementController export the movements to XML, using the grid controller
 * passed in.
 */
using System;
using System.Data;

using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core;

namespace ralraRex.Movement.Client
{
	/// <summary>
	/// Выгрузить в xml.
	/// </summary>
	public class Export2XML : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			MovementController movementController = new MovementController(gridController);
			movementController.Export2XML(gridController);
		}

		public Boolean IsEnabled(IGridController gridController, DataRow row)
		{
			// Offered only when the current row is processed.
			return row != null && Utils.GetString(row, "DOCUMENT_STATE") == "PROC";
		}
	}
}
