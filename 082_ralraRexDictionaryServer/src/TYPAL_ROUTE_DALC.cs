/*
 * Does the database work for the typal-route entity, with one stored procedure for each operation.
 * Every method opens its own connection from the configured connection string and disposes the
 * command and reader along with it. List and Load copy the reader into a DataTable and map it with
 * a new SqlLoaderEx. Save sends the item's XML and receives the stored ID through an output
 * parameter.
 */
namespace ralraRex.Dictionary.Server
{
    using System.Collections;
    using System.Data;
    using System.Data.SqlClient;
    using ralraRex.Common;
    using ralraRex.Interfaces;
    using ralraRex.Dictionary.BusinessObjects;

    using ralraRex.MetaData.Server;

    public class TYPAL_ROUTE_DALC : DALCBase
    {
        /// <summary>
        /// Sets the inherited mapper to a LowerMapper, while List and Load below map rows through
        /// SqlLoaderEx.
        /// </summary>
        public TYPAL_ROUTE_DALC()
            : base(typeof(TYPAL_ROUTE), "TYPAL_ROUTE", "MV_TYPAL_ROUTE")
        {
            mapper = new LowerMapper();
        }



        public IList List(string filter)
        {
            using (SqlConnection sqlConnection = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                sqlConnection.Open();

                using (SqlCommand sqlCommand = new SqlCommand("PL_TYPAL_ROUTE", sqlConnection) { CommandType = CommandType.StoredProcedure })
                {
                    sqlCommand.Parameters.AddWithValue("filter", filter);

                    using (SqlDataReader reader = sqlCommand.ExecuteReader())
                    {
                        DataTable dt = new DataTable();
                        // DataTable.Load reads every row before the reader is disposed, so the
                        // mapping below works on rows in memory, not on the open reader.
                        dt.Load(reader);

                        SqlLoaderEx<TYPAL_ROUTE> loader = new SqlLoaderEx<TYPAL_ROUTE>();
                        return loader.GetList(dt);

                    }
                }
            }
        }

        public TYPAL_ROUTE Load(long itemId)
        {
            using (SqlConnection sqlConnection = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                sqlConnection.Open();

                using (SqlCommand sqlCommand = new SqlCommand("USP_TYPAL_ROUTE_LOAD", sqlConnection) { CommandType = CommandType.StoredProcedure })
                {
                    sqlCommand.Parameters.AddWithValue("itemId", itemId);

                    using (SqlDataReader reader = sqlCommand.ExecuteReader())
                    {
                        DataTable dt = new DataTable();
                        dt.Load(reader);

                        SqlLoaderEx<TYPAL_ROUTE> loader = new SqlLoaderEx<TYPAL_ROUTE>();
                        IList result = loader.GetList(dt);
                        // Takes the first mapped row when the procedure returns any, and null
                        // otherwise.
                        return (result.Count > 0) ? result[0] as TYPAL_ROUTE : null;
                    }
                }
            }
        }

        public void Delete(long itemId, bool deleting)
        {
            using (SqlConnection sqlConnection = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                sqlConnection.Open();

                using (SqlCommand sqlCommand = new SqlCommand("USP_TYPAL_ROUTE_DEL", sqlConnection) { CommandType = CommandType.StoredProcedure })
                {
                    sqlCommand.Parameters.AddWithValue("itemId", itemId);
                    // AddWithValue infers BigInt and Bit from the long and bool arguments.
                    sqlCommand.Parameters.AddWithValue("deleting", deleting);

                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        public long Save(long userId, TYPAL_ROUTE item)
        {
            using (SqlConnection sqlConnection = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                sqlConnection.Open();

                using (SqlCommand sqlCommand = new SqlCommand("USP_TYPAL_ROUTE_SAVE", sqlConnection) { CommandType = CommandType.StoredProcedure })
                {
                    sqlCommand.Parameters.AddWithValue("userId", userId);
                    // The whole item goes to the procedure as the string that item.ToXml produces.
                    sqlCommand.Parameters.AddWithValue("XML_DATA", item.ToXml());

                    // The ID parameter here is output-only, so the procedure has to assign it; the
                    // item's own ID is not sent as a parameter.
                    SqlParameter outputIdParam = new SqlParameter("itemId", SqlDbType.BigInt) { Direction = ParameterDirection.Output };
                    sqlCommand.Parameters.Add(outputIdParam);

                    sqlCommand.ExecuteNonQuery();

                    // A DBNull output value makes this unboxing cast throw.
                    return (long)outputIdParam.Value;
                }
            }
        }
    }
}
