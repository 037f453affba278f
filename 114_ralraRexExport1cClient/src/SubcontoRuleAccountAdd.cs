/*
 * Grid action that opens an empty subconto link dialog for the rule selected in the plugin's main
 * grid, and refreshes this grid when the dialog returns OK.
 */
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;


namespace ralraRex.Export1c.Client
{
    public class SubcontoRuleAccountAdd : IPluginGridAction
    {
        public void Execute(IGridController grid, DataRow row)
        {
            long id_rule_account = grid.RowId();
            
            SubcontoRuleAccountForm frm = new SubcontoRuleAccountForm();
            // Both zero ids make Object2Control load no names, so the dialog's fields start blank.
            frm.InitForm(Utils.GetLong(grid.PluginForm.Grid(grid.PluginForm.MetaPlugin.Mnemocode).SelectedRow()["ID_RULE_ACCOUNT"]), 0, 0);
            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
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
