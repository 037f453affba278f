/*
 * Reads and writes revaluation reasons through stored procedures. Every call opens a fresh
 * connection from ConfigSystem.Configuration.ConnectionString and disposes it before returning.
 * List and Load read rows into a DataTable and map them to REVALUATION_REASON objects with
 * SqlLoaderEx, while Delete and Save only send commands. Save serialises the whole item to one XML
 * string and gets the stored key back through an output parameter. Nothing is kept between calls
 * apart from what DALCBase holds.
 */
using System.Collections;
using System.Data;
using System.Data.SqlClient;

using ralraRex.Interfaces;
using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.MetaData.Server;

using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Server
{
    /// <summary>
    /// DALCBase subclass bound to the REVALUATION_REASON type, the REVALUATION_REASON table name
    /// and the MV_REVALUATION_REASON view, all passed to the base constructor.
    /// </summary>
    public class REVALUATION_REASON_DALC : DALCBase
    {
        public REVALUATION_REASON_DALC () : base (typeof(REVALUATION_REASON), "REVALUATION_REASON", "MV_REVALUATION_REASON") 
        {
            // Replaces the mapper for this instance with a LowerMapper, so base-class members that
            // use mapper see it from construction on.
            mapper = new LowerMapper();
        }

        /// <summary>
        /// List REVALUATION_REASON by filter from view MV_REVALUATION_REASON
        /// </summary>
        /// <returns>REVALUATION_REASON</returns>
        public IList List(string filter) 
        {
            using (SqlConnection innerConnection = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                innerConnection.Open();
                using (SqlCommand cmdSql = new SqlCommand("PL_REVALUATION_REASON", innerConnection ))
                {
                        cmdSql.CommandType = CommandType.StoredProcedure;
                        // The filter text goes to PL_REVALUATION_REASON unchanged, so its syntax
                        // and its handling of empty input are decided by the procedure, not here.
                        cmdSql.Parameters.AddWithValue("filter", filter);
                        using(
                            SqlDataReader reader = cmdSql.ExecuteReader())
                        {
                            System.Data.DataTable t = new DataTable();
                            // DataTable.Load drains the reader while the connection is still open,
                            // so the mapping below works on in-memory rows only.
                            t.Load(reader);
                            SqlLoaderEx<REVALUATION_REASON> loader = new SqlLoaderEx<REVALUATION_REASON>();
                            return loader.GetList(t);
                        }
                }   

            }   
        }

        /// <summary>
        /// Load REVALUATION_REASON by ID_REVALUATION_REASON from view MV_REVALUATION_REASON
        /// </summary>
        /// <returns>REVALUATION_REASON</returns>
        public REVALUATION_REASON Load(long itemId) 
        {
            using (SqlConnection innerConnection = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                innerConnection.Open();
                using (SqlCommand cmdSql = new SqlCommand("USP_REVALUATION_REASON_LOAD", innerConnection ))
                {
                        cmdSql.CommandType = CommandType.StoredProcedure;
                        cmdSql.Parameters.AddWithValue("ID_REVALUATION_REASON", itemId);
                        using(
                            SqlDataReader reader = cmdSql.ExecuteReader())
                        {
                            System.Data.DataTable t = new DataTable();
                            t.Load(reader);
                            SqlLoaderEx<REVALUATION_REASON> loader = new SqlLoaderEx<REVALUATION_REASON>();
                            IList itemList = loader.GetList(t);
                            // Only the first mapped row is returned. When the procedure yields no
                            // row, the result is null rather than an exception, so callers must
                            // check it.
                            return (itemList.Count > 0) ? itemList[0] as REVALUATION_REASON : null;
                        }
                }   

            }   
        }

        /// <summary>
        /// Delete REVALUATION_REASON by ID_REVALUATION_REASON
        /// </summary>
        public void Delete(long itemId, bool deleting) 
        {
            using (SqlConnection innerConnection = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                innerConnection.Open();
                using (SqlCommand cmdSql = new SqlCommand("USP_REVALUATION_REASON_DEL", innerConnection ))
                {
                    cmdSql.CommandType = CommandType.StoredProcedure;
                    cmdSql.Parameters.AddWithValue("ID_REVALUATION_REASON", itemId);
                    // Both values reach USP_REVALUATION_REASON_DEL as given. This method neither
                    // checks that the id exists nor reads any result or affected-row count.
                    cmdSql.Parameters.AddWithValue("deleting", deleting);
                    cmdSql.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Save REVALUATION_REASON
        /// </summary>
        /// <returns>ID_REVALUATION_REASON</returns>
        public long Save(long userId, REVALUATION_REASON item) 
        {
            using (SqlConnection innerConnection = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                innerConnection.Open();
                using (SqlCommand cmdSql = new SqlCommand("USP_REVALUATION_REASON_SAVE", innerConnection ))
                {
                    cmdSql.CommandType = CommandType.StoredProcedure;
                    cmdSql.Parameters.AddWithValue("userId", userId);
                    // The item travels as a single XML string from item.ToXml(), so which fields
                    // reach the database depends on that serialiser, not on this method.
                    cmdSql.Parameters.AddWithValue("XML_DATA", item.ToXml());
                    SqlParameter ID_REVALUATION_REASONParam = new SqlParameter("ID_REVALUATION_REASON", System.Data.SqlDbType.BigInt);
                    ID_REVALUATION_REASONParam.Direction = ParameterDirection.Output;
                    cmdSql.Parameters.Add(ID_REVALUATION_REASONParam);
                    cmdSql.ExecuteNonQuery();
                    // The procedure must set the BigInt output parameter. If it is left NULL,
                    // Value is DBNull and this cast throws InvalidCastException.
                    return (long)ID_REVALUATION_REASONParam.Value;
                }
            }
        }
    }
}
