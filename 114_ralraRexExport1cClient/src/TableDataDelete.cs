/*
 * Grid action that deletes every TABLE_DATA_2_ECONOMY_OPERATION row for the grid's selected
 * table-data ID, then reloads the grid.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Data;
using System.Windows.Forms;

namespace ralraRex.Export1c.Client
{
    public class TableDataDelete : IPluginGridAction
    {
        public void Execute(IGridController grid, DataRow row)
        {
            var connectionBL = new DataService_BL();
            using (var conn = new System.Data.SqlClient.SqlConnection(connectionBL.ConnectionString))
            {
                conn.Open();
                using (var sqlCmd = new SqlCommandEx("DELETE FROM TABLE_DATA_2_ECONOMY_OPERATION WHERE ID_TABLE_DATA = @ID_TABLE_DATA", conn))
                {
                    // The ID is read from the grid's currently selected row, not from the row
                    // argument passed to Execute.
                    sqlCmd.AddParameterIn("@ID_TABLE_DATA", SqlDbType.BigInt, grid.SelectedRow()["ID_TABLE_DATA"]);
                    // CommandTimeout is in seconds, so 60 * 60 allows one hour.
                    sqlCmd.SqlCommand.CommandTimeout = 60 * 60;
                    sqlCmd.CommandType = CommandType.Text;
                    sqlCmd.ExecuteNonQuery();

                    // Reload so the grid reflects the deleted rows.
                    grid.RefreshData();
                }
            }
        }

        public bool IsEnabled(IGridController grid, DataRow row)
        {
            // The action is offered only when both a grid and a row are supplied.
            return grid != null && row != null;
        }
    }
}
