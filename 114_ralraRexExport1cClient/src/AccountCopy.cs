/*
 * Grid action that opens AccountForm in copy mode on the selected account, which is loaded and
 * given a new global GUID. It reloads the grid when the dialog returns OK.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.Export1c.Client
{
    /// <summary>
    /// Summary description for AccountCopy.
    /// </summary>
    public class AccountCopy : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController grid, DataRow row)
        {
            Int64 currentSelectedRowId = grid.RowId();
            Client.AccountForm form = new Client.AccountForm();
            form.InitForm(currentSelectedRowId, EEditMode.Copy);
            // Show edit form in modal
            if (form.ShowDialog() == DialogResult.OK)
            {
                grid.RefreshData();
            }
        }

        public bool IsEnabled(IGridController grid, System.Data.DataRow row)
        {
            // Enabled only when both a grid and a current row exist, since Execute reads the
            // selected row id.
            return grid != null && row != null;
        }

        #endregion
    }
}
