/*
 * Grid action that deletes the selected subconto-to-rule link from SUBCONTO_2_RULE_ACCOUNT by its
 * id over a direct SQL connection, then refreshes the grid.
 */
using System;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.Export1c.BusinessObjects;
using ralraRex.Export1c.Server;
using ralraRex.MetaData.Server;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace ralraRex.Export1c.Client
{
    public class SubcontoRuleAccountDelete : IPluginGridAction
    {
        public void Execute(IGridController grid, DataRow row)
        {
            // The grid's row id is used as ID_SUBCONTO_2_RULE_ACCOUNT. The refresh runs whether or
            // not the delete succeeded, since the returned result is ignored.
            Subconto2RuleAccountDelete(grid.RowId());
            grid.RefreshData();
        }

        public bool IsEnabled(IGridController grid, DataRow row)
        {
            return grid != null && row != null;
        }

        /// <summary>
        /// Returns true whenever ExecuteNonQuery throws nothing, even if no row matched. Command
        /// errors are logged rather than shown. A failure in Open happens outside the try and
        /// propagates to Execute.
        /// </summary>
        private bool Subconto2RuleAccountDelete(long itemID)
        {
            bool bResult = false;

            DataService_BL dataService = new ralraRex.MetaData.Server.DataService_BL();
            using (SqlConnection conn = new SqlConnection(dataService.ConnectionString))
            {
                conn.Open();
                using (SqlCommandEx command = new ralraRex.MetaData.Server.SqlCommandEx("DELETE FROM SUBCONTO_2_RULE_ACCOUNT WHERE ID_SUBCONTO_2_RULE_ACCOUNT = @ID_ROW", conn)
                )
                {
                    try
                    {
                        command.AddParameterIn("@ID_ROW", SqlDbType.BigInt, itemID);
                        command.CommandType = CommandType.Text;
                        command.ExecuteNonQuery();
                        
                        bResult = true;
                    }
                    catch (Exception e)
                    {
                        Logger.ErrorException(e);
                    }
                }
            }

            return bResult;
        }
    }
}
