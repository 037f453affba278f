/*
 * Wraps work-period operations on SQL Server: listing periods, closing the current one, building
 * and updating a response list, and reading three server-side flags. List uses
 * DataService_BL.Execute. Every other method opens its own SqlConnection from that object's
 * connection string and disposes it with using, so no connection outlives a call. The
 * DataService_BL made in the constructor is the only shared state.
 */
using System;
using System.Data.SqlClient;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Data;

namespace ralraRex.Dictionary.Client.WorkPeriod
{
    public class WorkPeriod_BL
    {
        private DataService_BL bl;

        public WorkPeriod_BL()
        {
            bl = new DataService_BL();
        }

        /// <summary>
        /// Reads two result sets. Rows of the first become the periods, and the first column of the
        /// second set's first row becomes NEXT, so that set must hold at least one row with a date.
        /// </summary>
        public WorkPeriodList List()
        {
            var ds = bl.Execute("EXEC WORK_PERIOD_LIST");

            var loader = new SqlLoader<WorkPeriod>();

            var list = new WorkPeriodList();
            list.Items.AddRange(loader.GetList(ds.Tables[0]));
            list.NEXT = (DateTime)ds.Tables[1].Rows[0][0];

            return list;
        }

        public void CloseWorkPeriod()
        {
            using (var conn = new SqlConnection(bl.ConnectionString))
            using (var cmd = new SqlCommandEx("WORK_PERIOD_CLOSE", conn)
                {
                    CommandType = CommandType.StoredProcedure
                })
            {
                // The current user's GUID is sent as the modifier, and Guid.Empty is sent as NULL
                // instead.
                object userId = DBNull.Value;
                if (SecurityContextEx.USER_GUID != Guid.Empty)
                {
                    userId = SecurityContextEx.USER_GUID;
                }
                cmd.Parameters.Add(new SqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier)).Value = userId;

                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        public void ResponceCreateList(DateTime dateClose)
        {
            using (var conn = new SqlConnection(bl.ConnectionString))
            using (var cmd = new SqlCommandEx("USP_WORK_PERIOD_RESPONCE_CREATE_LIST", conn)
            {
                CommandType = CommandType.StoredProcedure
            })
            {
                // The close date passes through Utils.SqlDate before it is bound as a DateTime
                // parameter.
                cmd.Parameters.Add(new SqlParameter("@DATE_CLOSE", SqlDbType.DateTime)).Value = Utils.SqlDate(dateClose);

                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Records a response for one replication configuration, sending its ID and the current
        /// user as modifier, or NULL when the user GUID is empty.
        /// </summary>
        public void ResponceSetState(Guid idReplicationConfig, string state)
        {
            using (var conn = new SqlConnection(bl.ConnectionString))
            using (var cmd = new SqlCommandEx("USP_WORK_PERIOD_RESPONCE_SET_RESPONCE", conn)
            {
                CommandType = CommandType.StoredProcedure
            })
            {
                object userId = DBNull.Value;
                if (SecurityContextEx.USER_GUID != Guid.Empty)
                {
                    userId = SecurityContextEx.USER_GUID;
                }
                cmd.Parameters.Add(new SqlParameter("@ID_REPLICATION_CONFIG", SqlDbType.UniqueIdentifier)).Value = idReplicationConfig;
                cmd.Parameters.Add(new SqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier)).Value = userId;

                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs a scalar SQL function as a text command and casts the first column of the first row
        /// to bool.
        /// </summary>
        public bool ResponceListExists()
        {
            using (var conn = new SqlConnection(bl.ConnectionString))
            using (var cmd = new SqlCommandEx("SELECT DBO.FN_WORK_PERIOD_RESPONCE_LIST_EXISTS()", conn)
                {
                    CommandType = CommandType.Text
                })
            {
                conn.Open();
                return (bool)cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Uses the same scalar-to-bool pattern as ResponceListExists, here against
        /// REPL_REPL_CONFIG_SELF_IS_CENTER.
        /// </summary>
        public bool SelfIsCenter()
        {
            using (var conn = new SqlConnection(bl.ConnectionString))
            using (var cmd = new SqlCommandEx("SELECT DBO.REPL_REPL_CONFIG_SELF_IS_CENTER()", conn)
            {
                CommandType = CommandType.Text
            })
            {
                conn.Open();
                return (bool)cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// If the function returns NULL, ExecuteScalar yields DBNull.Value and the bool cast throws
        /// InvalidCastException.
        /// </summary>
        public bool ReplicationIsActive()
        {
            using (var conn = new SqlConnection(bl.ConnectionString))
            using (var cmd = new SqlCommandEx("SELECT DBO.FN_REPLICATION_IS_ACTIVE()", conn)
            {
                CommandType = CommandType.Text
            })
            {
                conn.Open();
                return (bool)cmd.ExecuteScalar();
            }
        }
    }
}
