/*
 * Grid action that opens AccountForm in edit mode on the selected account. It reloads the grid
 * only when the dialog returns OK, meaning the changes were saved.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.Export1c.Client
{
    /// <summary>
    /// Summary description for AccountEdit.
    /// </summary>
    public class AccountEdit : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController grid, DataRow row)
        {
            Int64 currentSelectedRowId = grid.RowId();
            Client.AccountForm form = new Client.AccountForm();
            form.InitForm(currentSelectedRowId, EEditMode.Edit);
            // Show edit form in modal
            if (form.ShowDialog() == DialogResult.OK)
            {
                grid.RefreshData();
            }
        }

        public bool IsEnabled(IGridController grid, System.Data.DataRow row)
        {
            // Requires a grid and a current row, since the form loads the record by that id.
            return grid != null && row != null;
        }

        #endregion
    }
}
