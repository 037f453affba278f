/*
 * Grid action that deletes the selected condition through the business layer at once, with no
 * dialog or confirmation, then refreshes that row in the plugin form's grid.
 */
using System.Data;
using ralraRex.MetaData.Core;

using ralraRex.Export1c.Server;


namespace ralraRex.Export1c.Client
{
    public class RuleAccountConditionDelete:IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController grid, DataRow row)
        {
            long id = grid.RowId();
            RULE_ACCOUNT_CONDITION_BL RULE_ACCOUNT_CONDITION_BL = new RULE_ACCOUNT_CONDITION_BL();
            RULE_ACCOUNT_CONDITION_BL.Delete(id);
            grid.PluginForm.Grid().RefreshRow(id);
        }

        public bool IsEnabled(IGridController grid, DataRow row)
        {
            // Disabled when no row is selected.
            return (grid != null && row != null);
        }

        #endregion
    }
}
