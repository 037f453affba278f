/*
 * Grid action that deletes the current row's account rule through the server rule object and then
 * refreshes only that row in the host form's grid, not the whole list.
 */
using System.Data;

using ralraRex.MetaData.Core;

namespace ralraRex.Export1c.Client
{
	/// <summary>
	/// Summary description for RuleAccountDelete.
	/// </summary>
	public class RuleAccountDelete : IPluginGridAction
	{
		public void Execute(IGridController grid, DataRow row)
		{
			long itemId = grid.RowId();
			Server.RULE_ACCOUNT_BL item = new ralraRex.Export1c.Server.RULE_ACCOUNT_BL();
			item.Delete(itemId);
			grid.PluginForm.Grid().RefreshRow(itemId);
		}
		public bool IsEnabled(IGridController grid, DataRow row)
		{
			return grid != null && row != null;
		}
		
	}
}
