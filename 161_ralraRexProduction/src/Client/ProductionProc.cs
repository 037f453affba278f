/*
 * Grid action enabled only for rows whose DOCUMENT_STATE is "SAVE". Execute wraps the row in a
 * DataRowItem and calls Proc on a new ProductionController built on the same grid.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;
namespace ralraRex.Production.Client
{
	public class ProductionProc : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			ProductionController productionController = new ProductionController(gridController);
			productionController.Proc(new DataRowItem(gridController, row));
		}
		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			string state = ralraRex.MetaData.Core.Utils.GetString(row, "DOCUMENT_STATE");
			return state == "SAVE";
		}
	}
}
