/*
 * Grid action that deletes the current row's subconto through the server object and then refreshes
 * only that row in the host form's grid, not the whole list.
 */
using System.Data;

using ralraRex.MetaData.Core;

namespace ralraRex.Export1c.Client
{
	/// <summary>
	/// Summary description for SubcontoDelete.
	/// </summary>
	public class SubcontoDelete : IPluginGridAction
	{
		public void Execute(IGridController grid, DataRow row)
		{
			long itemId = grid.RowId();
			Server.SUBCONTO_BL subcontoObj = new ralraRex.Export1c.Server.SUBCONTO_BL();
			subcontoObj.Delete(itemId);
			grid.PluginForm.Grid().RefreshRow(itemId);
		}
		public bool IsEnabled(IGridController grid, DataRow row)
		{
			return grid != null && row != null;
		}
		
	}
}
