/*
 * Clears the whole goods distribution matrix through one stored procedure after a confirmation;
 * the action is shown only to administrators.
 */
using ralraRex.MetaData.Core;
using ralraRex.CommonEx;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;

namespace ralraRex.Dictionary.Client.Actions.Goods
{
    public class GoodsDistributionMatrixClear : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            // Button2 makes No the default, so pressing Enter cancels the clear.
            var dr = MessageBox.Show("Удалить все строки?", "Внимание", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            if (dr == DialogResult.No) return;

            try
            {
                // Only SqlException is caught: the error goes to Logger.ShowInfo and the grid is
                // not refreshed.
                CustomDataService.ExecStoredProc("USP_GOODS_DISTRIBUTION_MATRIX_CLEAR").AsDataSet();
                gridController.RefreshData();
            }
            catch (SqlException ex)
            {
                Logger.ShowInfo("Во время очистки матрицы произошла ошибка.", ex.ToString());
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return SecurityContextEx.Context.User.Is_admin;
        }
    }
}
