/*
 * Grid action that deletes the selected account through ACCOUNT_BL, with no confirmation, and then
 * refreshes only that row, by id, in the plugin form's first grid.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.Export1c.Client
{
    /// <summary>
    /// Summary description for AccountDelete.
    /// </summary>
    public class AccountDelete : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController grid, DataRow row)
        {
            Int64 id = grid.RowId();
            Server.ACCOUNT_BL account_bl = new Server.ACCOUNT_BL();
            account_bl.Delete(id);
            //
            grid.PluginForm.Grid(0).RefreshRow(id);
        }

        public bool IsEnabled(IGridController grid, System.Data.DataRow row)
        {
            // Requires a grid and a current row, since the id comes from the grid selection.
            return grid != null && row != null;
        }

        #endregion
    }
}
