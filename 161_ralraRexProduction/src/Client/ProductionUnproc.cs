/*
 * Grid action enabled only for rows whose DOCUMENT_STATE is "PROC". Execute wraps the row in a
 * DataRowItem and calls UnProc on a new ProductionController built on the same grid.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;
namespace ralraRex.Production.Client
{
	public class ProductionUnproc : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			ProductionController productionController = new ProductionController(gridController);
			productionController.UnProc(new DataRowItem(gridController, row));
		}
		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			string state = ralraRex.MetaData.Core.Utils.GetString(row, "DOCUMENT_STATE");
			return state == "PROC";
		}
	}
}
