/*
 * Grid action that opens the condition form in edit mode on the selected row's condition and
 * reloads the whole grid only when the dialog returns OK; a cancel leaves the grid untouched.
 */
using System.Windows.Forms;
using System.Data;
using ralraRex.MetaData.Core;

using ralraRex.Export1c.BusinessObjects;
using ralraRex.Export1c.Server;


namespace ralraRex.Export1c.Client
{
    public class RuleAccountConditionEdit : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController grid, DataRow row)
        {
            long id = grid.RowId();

            RuleAccountConditionForm f = new RuleAccountConditionForm();
            f.InitForm(id, Utils.GetLong(grid.GetParameterValue("@ID_RULE_ACCOUNT")), EEditMode.MODE_EDIT);

            if (f.ShowDialog() == DialogResult.OK)
            {
                grid.RefreshData();
            }
        }

        public bool IsEnabled(IGridController grid, DataRow row)
        {
            // Needs a row, because edit mode loads the condition by its id.
            return (grid != null && row != null);
        }

        #endregion
    }
}
