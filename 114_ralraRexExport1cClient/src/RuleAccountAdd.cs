/*
 * Grid action that opens the account rule dialog for a new record and reloads the grid only when
 * the dialog closes with OK. The action is enabled for every row.
 */
using System.Data;

using ralraRex.MetaData.Core;

namespace ralraRex.Export1c.Client
{
    public class RuleAccountAdd: IPluginGridAction
    {
         public void Execute(IGridController grid, DataRow row)
        {
            long itemId = grid.RowId();
            RuleAccountForm form = new RuleAccountForm();
            form.InitForm(itemId,EEditMode.ADD);
            if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                grid.RefreshData();
            }
        }

        public bool IsEnabled(IGridController grid, DataRow row)
        {
            return true;
        }
    }
}
