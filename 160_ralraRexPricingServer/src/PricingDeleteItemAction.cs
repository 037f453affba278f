/*
 * Deletes or hides one row of a named pricing table through stored procedures. Delete passes
 * @DELETE_ALL as false to USP_PRICING_DELETE_ITEM and turns any SqlException into a plain
 * Exception without attaching the original. Hide runs USP_PRICING_HIDE_ITEM on a connection of its
 * own and closes it before leaving on either path.
 */
using System.Data;
using System.Data.SqlClient;
using ralraRex.Common;
using ralraRex.MetaData.Server;
using System;

namespace ralraRex.Pricing.Server
{
	public class PricingDeleteItemAction
	{
		public void Delete(string tableName, long rowId)
		{
            try
            {
                CustomDataService.ExecStoredProc("USP_PRICING_DELETE_ITEM",
                                                 CustomDataService.CreateSqlParameter("@TABLE_NAME", SqlDbType.VarChar, tableName),
                                                 CustomDataService.CreateSqlParameter("@ID_ROW", SqlDbType.BigInt, rowId),
                                                 CustomDataService.CreateSqlParameter("@DELETE_ALL", SqlDbType.Bit, false))
                                .AsNonQuery();
            }
            catch (SqlException)
            {
                // Every SqlException, whatever its cause, gets this message, which says the item
                // cannot be deleted because others refer to it.
                throw new Exception("Нельзя удалить элемент, поскольку на него ссылаются другие");
            }
        }

        public void Hide(string tableName, long rowId)
		{
			// The using block disposes only the command. The connection is closed explicitly on
			// both the success and the failure path.
			using (SqlCommand sqlCommand = new SqlCommand("USP_PRICING_HIDE_ITEM", new SqlConnection(ConfigSystem.Configuration.ConnectionString)))
			{
				try
				{
					sqlCommand.Parameters.Add(new SqlParameter("@TABLE_NAME", tableName));
					sqlCommand.Parameters.Add(new SqlParameter("@ID_ROW", rowId));
					sqlCommand.CommandType = CommandType.StoredProcedure;
					sqlCommand.Connection.Open();
					sqlCommand.ExecuteNonQuery();
					sqlCommand.Connection.Close();
				}
				catch (Exception exception)
				{
                    sqlCommand.Connection.Close();
                    throw exception;
				}
			}
		}
	}
}
