/*
 * Grid action that opens the RULE_ACCOUNT_CONDITION view as a single-select dialog scoped to the
 * current account rule, and reloads the calling grid only when the user confirms a selection.
 */
using System.Data;
using System.Windows.Forms;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Export1c.Client
{
	/// <summary>
	/// Summary description for RuleAccountConditions.
	/// </summary>
	public class RuleAccountConditions : IPluginGridAction
	{
		public void Execute(IGridController grid, DataRow row)
		{			
			using (PluginFormView selectForm = AppManager.GetPluginView("RULE_ACCOUNT_CONDITION")) 
			{
				selectForm.StartPosition = FormStartPosition.CenterScreen;
				selectForm.SelectMode = ESelectMode.smSingle;
				// The current row's id becomes @ID_RULE_ACCOUNT, which scopes the view to that
				// rule.
				selectForm.Grid().SetParameterValue("@ID_RULE_ACCOUNT", grid.RowId());
				selectForm.ShowDialog();
				if (selectForm.SelectResult) 
				{
					grid.RefreshData();
				}
			}
		}
		
		public bool IsEnabled(IGridController grid, DataRow row)
		{
			return grid != null && row != null;
		}
		
	}
}
