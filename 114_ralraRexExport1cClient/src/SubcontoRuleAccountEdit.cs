using System.Data;
using System.Text;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Export1c.Client
{
    public class SubcontoRuleAccountEdit : IPluginGridAction
    {
        public void Execute(IGridController grid, DataRow row)
        {
            long id_rule_account = grid.RowId();
            SubcontoRuleAccountForm frm = new SubcontoRuleAccountForm();
            // Pre-fills the names of the selected row; the save updates that row (the link's id is
            // the grid's row id) with the ids found by name.
            frm.InitForm(Utils.GetLong(grid.PluginForm.Grid(grid.PluginForm.MetaPlugin.Mnemocode).SelectedRow()["ID_RULE_ACCOUNT"]), Utils.GetString(grid.SelectedRow()["SUBCONTO_NAME"]), Utils.GetString(grid.SelectedRow()["REPORT_GOODS_NAME"]), id_rule_account);
            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                grid.RefreshData();
            }
        }

        public bool IsEnabled(IGridController grid, DataRow row)
        {
            // Needs a selected row to read the names it edits.
            return grid != null && row != null;
        }
    }
}
