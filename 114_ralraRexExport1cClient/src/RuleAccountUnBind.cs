/*
 * Grid action that asks the server rule object to unbind the calling grid's current row and then
 * reloads the grid; it is enabled only when the host form's grid, found by mnemocode, has a
 * selected row.
 */
using System.Data;

using ralraRex.MetaData.Core;

namespace ralraRex.Export1c.Client
{
	/// <summary>
	/// Summary description for RuleAccountUnBind.
	/// </summary>
	public class RuleAccountUnBind : IPluginGridAction
	{
		public void Execute(IGridController grid, DataRow row)
		{
			Server.RULE_ACCOUNT_BL bl = new ralraRex.Export1c.Server.RULE_ACCOUNT_BL();
			bl.UnBindByEconomyOperation(grid.RowId());
			grid.RefreshData();
		}
		
		public bool IsEnabled(IGridController grid, DataRow row)
		{
			return grid.PluginForm.Grid(grid.PluginForm.MetaPlugin.Mnemocode).SelectedRow() != null;
		}
	}
}
