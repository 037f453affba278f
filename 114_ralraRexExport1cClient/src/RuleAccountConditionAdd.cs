/*
 * Grid action that opens the condition form in add mode for the rule account named by the grid's
 * @ID_RULE_ACCOUNT parameter, and reloads the grid once the dialog closes with OK.
 */
using System.Windows.Forms;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

using ralraRex.Export1c.BusinessObjects;
using ralraRex.Export1c.Server;


namespace ralraRex.Export1c.Client
{
    public class RuleAccountConditionAdd : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController grid, DataRow row)
        {
            long id = grid.RowId();
            RuleAccountConditionForm f = new RuleAccountConditionForm();
            // The row id is passed, but add mode does not load it; only the rule account id seeds
            // the new condition.
            f.InitForm(id, Utils.GetLong(grid.GetParameterValue("@ID_RULE_ACCOUNT")), EEditMode.MODE_ADD);

            if (f.ShowDialog() == DialogResult.OK)
            {
                grid.RefreshData();
            }
        }

        public bool IsEnabled(IGridController grid, DataRow row)
        {
            // Always enabled, so a condition can be added with no row selected.
            return true;
        }

        #endregion
    }
}
