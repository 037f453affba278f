/*
 * Grid action that lets the user pick one account rule from the RULE_ACCOUNT view and bind it,
 * through the server rule object, to the row selected in the host form's main grid, then reloads
 * the calling grid.
 */
using System.Data;
using System.Windows.Forms;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Export1c.Client
{
	/// <summary>
	/// Summary description for RuleAccountBind.
	/// </summary>
	public class RuleAccountBind : IPluginGridAction
	{
		public void Execute(IGridController grid, DataRow row)
		{
			using (PluginFormView selectForm = AppManager.GetPluginView("RULE_ACCOUNT")) 
			{
				selectForm.StartPosition = FormStartPosition.CenterScreen;
				selectForm.SelectMode = ESelectMode.smSingle;
				// Sets the @WHERE parameter so the picker lists only rules with
				// ID_ECONOMY_OPERATION = 0.
				selectForm.Grid().SetParameterValue("@WHERE", "ID_ECONOMY_OPERATION = 0");
				selectForm.ShowDialog();
				if (selectForm.SelectResult) 
				{
					Server.RULE_ACCOUNT_BL bl = new ralraRex.Export1c.Server.RULE_ACCOUNT_BL();
					bl.BindByEconomyOperation(Utils.GetLong(selectForm.Grid().SelectedRow()["ID_RULE_ACCOUNT"]), grid.PluginForm.Grid(grid.PluginForm.MetaPlugin.Mnemocode).RowId());
					grid.RefreshData();
				}
			}
		}
		
		public bool IsEnabled(IGridController grid, DataRow row)
		{
			// Enabled only when the host form's grid, found by the plugin's mnemocode, has a
			// selected row.
			return grid.PluginForm.Grid(grid.PluginForm.MetaPlugin.Mnemocode).SelectedRow() != null;
		}
	}
}
