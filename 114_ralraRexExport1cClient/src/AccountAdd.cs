/*
 * Grid action that opens AccountForm in add mode. It refreshes the grid only when the dialog
 * returns OK, which happens after a successful save, and it is always enabled.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.Export1c.Client
{
    /// <summary>
    /// Summary description for AccountAdd.
    /// </summary>
    public class AccountAdd : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController grid, DataRow row)
        {
            // InitForm ignores this id in add mode and starts from a blank ACCOUNT.
            Int64 currentSelectedRowId = grid.RowId();
            Client.AccountForm form = new Client.AccountForm();
            form.InitForm(currentSelectedRowId, EEditMode.Add);
            // Show edit form in modal
            if (form.ShowDialog() == DialogResult.OK)
            {
                grid.RefreshData();
            }
        }

        public bool IsEnabled(IGridController grid, System.Data.DataRow row)
        {
            return true;
        }

        #endregion
    }
}
