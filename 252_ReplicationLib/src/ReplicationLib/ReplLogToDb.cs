/*
 * Writes to and prunes two database log tables, a replication log and a transport log, through
 * stored procedures that use the connection string from
 * ralraRex.Replication.ReplicationConnection. Each per-level public method compares the configured
 * level for its table against a fixed threshold. When the level passes, it calls the matching
 * private SAVE2 wrapper, which returns the procedure's integer return code or -1. The clear
 * methods turn a retention day count from the shared ReplTransportConfig into a cutoff date and
 * call the CLEAR procedure; if that times out, the whole table is truncated instead. Every call
 * opens and disposes its own connection, and database failures are logged or turned into -1 rather
 * than thrown.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace ReplicationLib
{
    public class ReplLogToDb
    {
        #region Main Param

        /// <summary>
        /// Only the reference is stored, and its fields are read on every call. Level and retention
        /// values therefore come from the config object as it stands at call time.
        /// </summary>
        private ReplTransportConfig m_ReplTransportConfig { get; set; }

        public ReplLogToDb(ReplTransportConfig aReplTransportConfig)
        {
            m_ReplTransportConfig = aReplTransportConfig;
        }
        #endregion
        //=============================================================================================================
        #region Repl
        //=============================================================================================================
        public void ReplClear()
        {
            // Retention setting for the replication log. The next method raises any value below 1
            // to 1, so the cutoff is never later than one day ago.
            int aHistorySaveDays = m_ReplTransportConfig.REPLICATION_LOG2_HistorySaveDays;

            Run_USP_REPLICATION_LOG2_CLEAR(aHistorySaveDays);
        }

        private void Run_USP_REPLICATION_LOG2_CLEAR(int aHistorySaveDays)
        {
            if (aHistorySaveDays < 1)
            {
                aHistorySaveDays = 1;
            }

            // With 30 days and a call at noon, the cutoff is noon 30 days earlier in local time.
            // With 0 or a negative value, the clamp above makes it one day earlier.
            DateTime aClearToDate = DateTime.Now.AddDays(-aHistorySaveDays);

            Run_USP_REPLICATION_LOG2_CLEAR(aClearToDate);
        }

        /// <summary>
        /// Runs the CLEAR procedure with a 200-second command timeout. The procedure receives only
        /// the cutoff date, and its own body decides which rows go.
        /// </summary>
        private void Run_USP_REPLICATION_LOG2_CLEAR(DateTime aClearToDate)
        {
            try
            {
                using (var aSqlConnection = new SqlConnection(ralraRex.Replication.ReplicationConnection.ConnectionString))
                using (var aSqlCommand = new SqlCommand("USP_REPLICATION_LOG2_CLEAR", aSqlConnection))
                {
                    aSqlConnection.Open();

                    aSqlCommand.CommandType = CommandType.StoredProcedure;

                    aSqlCommand.CommandTimeout = 200;

                    aSqlCommand.Parameters.AddWithValue("@ClearToDate", aClearToDate);

                    aSqlCommand.ExecuteNonQuery();
                }
            }
            catch (SqlException e)
            {
                // SqlException number -2 is the client-side command timeout. In that case
                // REPLICATION_LOG2 is emptied with TRUNCATE, which drops newer rows along with the
                // old ones. Other SQL errors are only written through WriteLog.
                if (e.Number == -2)
                {
                    Run_USP_REPLICATION_LOG2_TRUNCATE();
                }
                else
                {
                    ralraRex.Replication.ReplicationUtils.WriteLog(e.ToString());
                }
            }
            catch (Exception e)
            {
                // Any other failure, such as an unreachable server, is logged and swallowed, so
                // callers of ReplClear never see an exception from the database work.
                ralraRex.Replication.ReplicationUtils.WriteLog(e.ToString());
            }
        }

        /// <summary>
        /// Plain-text TRUNCATE, reached only from the timeout branch above. Its own failures are
        /// logged and not retried.
        /// </summary>
        private void Run_USP_REPLICATION_LOG2_TRUNCATE()
        {
            try
            {
                using (var aSqlConnection = new SqlConnection(ralraRex.Replication.ReplicationConnection.ConnectionString))
                using (var aSqlCommand = new SqlCommand("TRUNCATE TABLE REPLICATION_LOG2", aSqlConnection))
                {
                    aSqlConnection.Open();

                    aSqlCommand.CommandType = CommandType.Text;

                    aSqlCommand.CommandTimeout = 200;

                    aSqlCommand.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                ralraRex.Replication.ReplicationUtils.WriteLog(e.ToString());
            }
        }

        private long Run_USP_REPLICATION_LOG2_SAVE2(long aIdParent, Guid aIdRReplicationSession, string aProcedure, string aType, string aTitle, string aDescription)
        {
            try
            {
                using (var aSqlConnection = new SqlConnection(ralraRex.Replication.ReplicationConnection.ConnectionString))
                using (var aSqlCommand = new SqlCommand("USP_REPLICATION_LOG2_SAVE2", aSqlConnection))
                {
                    aSqlConnection.Open();

                    aSqlCommand.CommandType = CommandType.StoredProcedure;

                    aSqlCommand.Parameters.AddWithValue("@ID_PARENT", aIdParent);

                    aSqlCommand.Parameters.AddWithValue("@ID_REPLICATION_SESSION", aIdRReplicationSession);

                    aSqlCommand.Parameters.AddWithValue("@PROCEDURE", aProcedure);

                    aSqlCommand.Parameters.AddWithValue("@TYPE", aType);
                    aSqlCommand.Parameters.AddWithValue("@TITLE", aTitle);
                    aSqlCommand.Parameters.AddWithValue("@DESCRIPTION", aDescription);

                    // The return-value parameter is filled in only once ExecuteNonQuery has
                    // completed, so it is read after that call.
                    aSqlCommand.Parameters.Add(new SqlParameter("@Return", SqlDbType.Int)

                    {

                        Direction = ParameterDirection.ReturnValue

                    });

                    aSqlCommand.ExecuteNonQuery();

                    // Echoes every parameter to the trace log after the procedure has run. Because
                    // this sits inside the try, an exception here also turns the result into -1
                    // even though the procedure already executed.
                    ReplLog.Trace("USP_REPLICATION_LOG2_SAVE2 -> {0}, {1}, {2}, {3}, {4}, {5}",
                        string.Format("@ID_PARENT:{0}", aIdParent),
                        string.Format("@ID_REPLICATION_SESSION:{0}", aIdRReplicationSession),
                        string.Format("@PROCEDURE:{0}", aProcedure),
                        string.Format("@TYPE:{0}", aType),
                        string.Format("@TITLE:{0}", aTitle),
                        string.Format("@DESCRIPTION:{0}", aDescription)
                        );

                    // The return value arrives as a boxed Int32, so it is unboxed as int first;
                    // casting the object straight to long would throw InvalidCastException.
                    return (int)aSqlCommand.Parameters["@Return"].Value;
                }
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Replication levels: each method writes when REPLICATION_LOG2_LogLevel is at or below its
        /// own number (Fatal 4, Error 3, Info 2, Debug 1, Trace 0) and returns -1 otherwise. With
        /// LogLevel 3, only Fatal and Error reach the database. With LogLevel 5 or higher nothing
        /// does, not even Fatal.
        /// </summary>
        public long ReplFatal(long aIdParent, Guid aIdRReplicationSession, string aProcedure, string aType, string aTitle, string aDescription)
        {
            if (m_ReplTransportConfig.REPLICATION_LOG2_LogLevel > 4)
            {
                return -1;
            }

            long aIdLog = Run_USP_REPLICATION_LOG2_SAVE2(aIdParent, aIdRReplicationSession, aProcedure, aType, aTitle, aDescription);

            return aIdLog;
        }

        /// <summary>
        /// Written at LogLevel 3 or below.
        /// </summary>
        public long ReplError(long aIdParent, Guid aIdRReplicationSession, string aProcedure, string aType, string aTitle, string aDescription)
        {
            if (m_ReplTransportConfig.REPLICATION_LOG2_LogLevel > 3)
            {
                return -1;
            }

            long aIdLog = Run_USP_REPLICATION_LOG2_SAVE2(aIdParent, aIdRReplicationSession, aProcedure, aType, aTitle, aDescription);

            return aIdLog;
        }

        /// <summary>
        /// Written at LogLevel 2 or below, so a level of 3 suppresses Info while still letting
        /// Error and Fatal through.
        /// </summary>
        public long ReplInfo(long aIdParent, Guid aIdRReplicationSession, string aProcedure, string aType, string aTitle, string aDescription)
        {
            if (m_ReplTransportConfig.REPLICATION_LOG2_LogLevel > 2)
            {
                return -1;
            }

            long aIdLog = Run_USP_REPLICATION_LOG2_SAVE2(aIdParent, aIdRReplicationSession, aProcedure, aType, aTitle, aDescription);

            return aIdLog;
        }

        /// <summary>
        /// Written at LogLevel 1 or below. Zero and negative levels admit Debug as well.
        /// </summary>
        public long ReplDebug(long aIdParent, Guid aIdRReplicationSession, string aProcedure, string aType, string aTitle, string aDescription)
        {
            if (m_ReplTransportConfig.REPLICATION_LOG2_LogLevel > 1)
            {
                return -1;
            }

            long aIdLog = Run_USP_REPLICATION_LOG2_SAVE2(aIdParent, aIdRReplicationSession, aProcedure, aType, aTitle, aDescription);

            return aIdLog;
        }

        /// <summary>
        /// Only a LogLevel of zero or less lets replication Trace messages through.
        /// </summary>
        public long ReplTrace(long aIdParent, Guid aIdRReplicationSession, string aProcedure, string aType, string aTitle, string aDescription)
        {
            if (m_ReplTransportConfig.REPLICATION_LOG2_LogLevel > 0)
            {
                return -1;
            }

            long aIdLog = Run_USP_REPLICATION_LOG2_SAVE2(aIdParent, aIdRReplicationSession, aProcedure, aType, aTitle, aDescription);

            return aIdLog;
        }
        #endregion
        //=============================================================================================================
        #region Transport
        //=============================================================================================================
        public void TransportClear()
        {
            // Same retention steps as ReplClear, but for the transport table and with its own day
            // setting.
            int aHistorySaveDays = m_ReplTransportConfig.REPLICATION_TRANSPORT_LOG2_HistorySaveDays;

            Run_USP_REPLICATION_TRANSPORT_LOG2_CLEAR(aHistorySaveDays);
        }

        private void Run_USP_REPLICATION_TRANSPORT_LOG2_CLEAR(int aHistorySaveDays)
        {
            if (aHistorySaveDays < 1)
            {
                aHistorySaveDays = 1;
            }

            // The clamp and cutoff match the replication version: 0 or a negative day count gives
            // a cutoff one day before now.
            DateTime aClearToDate = DateTime.Now.AddDays(-aHistorySaveDays);

            Run_USP_REPLICATION_TRANSPORT_LOG2_CLEAR(aClearToDate);
        }

        /// <summary>
        /// Same 200-second CLEAR call as the replication version, aimed at the transport procedure.
        /// </summary>
        private void Run_USP_REPLICATION_TRANSPORT_LOG2_CLEAR(DateTime aClearToDate)
        {
            try
            {
                using (var aSqlConnection = new SqlConnection(ralraRex.Replication.ReplicationConnection.ConnectionString))
                using (var aSqlCommand = new SqlCommand("USP_REPLICATION_TRANSPORT_LOG2_CLEAR", aSqlConnection))
                {
                    aSqlConnection.Open();

                    aSqlCommand.CommandType = CommandType.StoredProcedure;

                    aSqlCommand.CommandTimeout = 200;

                    aSqlCommand.Parameters.AddWithValue("@ClearToDate", aClearToDate);

                    aSqlCommand.ExecuteNonQuery();
                }
            }
            catch (SqlException e)
            {
                // On a client timeout the transport table is truncated outright, so all its rows
                // are lost, not only those older than the cutoff.
                if (e.Number == -2)
                {
                    Run_USP_REPLICATION_TRANSPORT_LOG2_TRUNCATE();
                }
                else
                {
                    ralraRex.Replication.ReplicationUtils.WriteLog(e.ToString());
                }
            }
            catch (Exception e)
            {
                ralraRex.Replication.ReplicationUtils.WriteLog(e.ToString());
            }
        }

        /// <summary>
        /// Called only from the timeout branch above. Errors are logged and swallowed.
        /// </summary>
        private void Run_USP_REPLICATION_TRANSPORT_LOG2_TRUNCATE()
        {
            try
            {
                using (var aSqlConnection = new SqlConnection(ralraRex.Replication.ReplicationConnection.ConnectionString))
                using (var aSqlCommand = new SqlCommand("TRUNCATE TABLE REPLICATION_TRANSPORT_LOG2", aSqlConnection))
                {
                    aSqlConnection.Open();

                    aSqlCommand.CommandType = CommandType.Text;

                    aSqlCommand.CommandTimeout = 200;

                    aSqlCommand.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                ralraRex.Replication.ReplicationUtils.WriteLog(e.ToString());
            }
        }

        /// <summary>
        /// Shared writer for the transport levels. Unlike the replication writer, it logs any
        /// exception through WriteLog before returning -1. Every argument after the parent id
        /// defaults to null, so callers may pass only that id.
        /// </summary>
        private long Run_USP_REPLICATION_TRANSPORT_LOG2_SAVE2(long aID_PARENT, DateTime? aDATE_BEGIN = null, DateTime? aDATE_END = null, string aFILE_NAME = null, string aPROCEDURE = null, string aTYPE = null, string aTITLE = null, string aDESCRIPTION = null)
        {
            try
            {
                using (var aSqlConnection = new SqlConnection(ralraRex.Replication.ReplicationConnection.ConnectionString))
                using (var aSqlCommand = new SqlCommand("USP_REPLICATION_TRANSPORT_LOG2_SAVE2", aSqlConnection))
                {
                    aSqlConnection.Open();

                    aSqlCommand.CommandType = CommandType.StoredProcedure;

                    aSqlCommand.Parameters.AddWithValue("@ID_PARENT", aID_PARENT);

                    // Null dates and strings are replaced with DBNull.Value because a parameter
                    // whose Value is null is not sent at all. The procedure would then treat it as
                    // missing rather than as SQL NULL.
                    aSqlCommand.Parameters.AddWithValue("@DATE_BEGIN", (object)aDATE_BEGIN ?? DBNull.Value);
                    aSqlCommand.Parameters.AddWithValue("@DATE_END", (object)aDATE_END ?? DBNull.Value);

                    aSqlCommand.Parameters.AddWithValue("@FILE_NAME", aFILE_NAME == null ? DBNull.Value : (object)aFILE_NAME);
                    aSqlCommand.Parameters.AddWithValue("@PROCEDURE", aPROCEDURE == null ? DBNull.Value : (object)aPROCEDURE);
                    aSqlCommand.Parameters.AddWithValue("@TYPE", aTYPE == null ? DBNull.Value : (object)aTYPE);
                    aSqlCommand.Parameters.AddWithValue("@TITLE", aTITLE == null ? DBNull.Value : (object)aTITLE);
                    aSqlCommand.Parameters.AddWithValue("@DESCRIPTION", aDESCRIPTION == null ? DBNull.Value : (object)aDESCRIPTION);

                    // Named @ReturnValue here, unlike @Return in the replication writer. The
                    // lookup below must use this same name.
                    aSqlCommand.Parameters.Add(new SqlParameter("@ReturnValue", SqlDbType.Int)
                    {
                        Direction = ParameterDirection.ReturnValue
                    });

                    aSqlCommand.ExecuteNonQuery();

                    // A null date or string formats as empty text here, so a missing end date
                    // shows as "@DATE_END:" with nothing after it.
                    ReplLog.Trace("USP_REPLICATION_TRANSPORT_LOG2_SAVE2 -> {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}",
                        string.Format("@ID_PARENT:{0}", aID_PARENT),
                        string.Format("@DATE_BEGIN:{0}", aDATE_BEGIN),
                        string.Format("@DATE_END:{0}", aDATE_END),
                        string.Format("@FILE_NAME:{0}", aFILE_NAME),
                        string.Format("@PROCEDURE:{0}", aPROCEDURE),
                        string.Format("@TYPE:{0}", aTYPE),
                        string.Format("@TITLE:{0}", aTITLE),
                        string.Format("@DESCRIPTION:{0}", aDESCRIPTION)
                        );

                    // As in the replication writer, the boxed Int32 is unboxed as int before being
                    // widened to long.
                    return (int)aSqlCommand.Parameters["@ReturnValue"].Value;
                }
            }
            catch (Exception e)
            {
                ralraRex.Replication.ReplicationUtils.WriteLog(e.ToString());

                return -1;
            }
        }

        public long TransportFatal(long aID_PARENT, DateTime? aDATE_BEGIN = null, DateTime? aDATE_END = null, string aFILE_NAME = null, string aPROCEDURE = null, string aTYPE = null, string aTITLE = null, string aDESCRIPTION = null)
        {
            // Transport methods use the same comparison: a message is written when LogLevel is
            // at or below its number (Fatal 4, Error 3, Info 2, Debug 1, Trace 0). With LogLevel
            // 2, Info, Error and Fatal are written, and Debug and Trace return -1.
            if (m_ReplTransportConfig.REPLICATION_TRANSPORT_LOG2_LogLevel <= 4)
            {
                long aIdLog = Run_USP_REPLICATION_TRANSPORT_LOG2_SAVE2(aID_PARENT, aDATE_BEGIN, aDATE_END, aFILE_NAME, aPROCEDURE, aTYPE, aTITLE, aDESCRIPTION);

                return aIdLog;
            }

            return -1;
        }

        public long TransportError(long aID_PARENT, DateTime? aDATE_BEGIN = null, DateTime? aDATE_END = null, string aFILE_NAME = null, string aPROCEDURE = null, string aTYPE = null, string aTITLE = null, string aDESCRIPTION = null)
        {
            // Written at LogLevel 3 or below, using the transport table's own level setting.
            if (m_ReplTransportConfig.REPLICATION_TRANSPORT_LOG2_LogLevel <= 3)
            {
                long aIdLog = Run_USP_REPLICATION_TRANSPORT_LOG2_SAVE2(aID_PARENT, aDATE_BEGIN, aDATE_END, aFILE_NAME, aPROCEDURE, aTYPE, aTITLE, aDESCRIPTION);

                return aIdLog;
            }

            return -1;
        }

        public long TransportInfo(long aID_PARENT, DateTime? aDATE_BEGIN = null, DateTime? aDATE_END = null, string aFILE_NAME = null, string aPROCEDURE = null, string aTYPE = null, string aTITLE = null, string aDESCRIPTION = null)
        {
            if (m_ReplTransportConfig.REPLICATION_TRANSPORT_LOG2_LogLevel <= 2)
            {
                long aIdLog = Run_USP_REPLICATION_TRANSPORT_LOG2_SAVE2(aID_PARENT, aDATE_BEGIN, aDATE_END, aFILE_NAME, aPROCEDURE, aTYPE, aTITLE, aDESCRIPTION);

                return aIdLog;
            }

            return -1;
        }

        public long TransportDebug(long aID_PARENT, DateTime? aDATE_BEGIN = null, DateTime? aDATE_END = null, string aFILE_NAME = null, string aPROCEDURE = null, string aTYPE = null, string aTITLE = null, string aDESCRIPTION = null)
        {
            // Written at LogLevel 1 or below. At level 2, this and Trace both return -1 without
            // touching the database.
            if (m_ReplTransportConfig.REPLICATION_TRANSPORT_LOG2_LogLevel <= 1)
            {
                long aIdLog = Run_USP_REPLICATION_TRANSPORT_LOG2_SAVE2(aID_PARENT, aDATE_BEGIN, aDATE_END, aFILE_NAME, aPROCEDURE, aTYPE, aTITLE, aDESCRIPTION);

                return aIdLog;
            }

            return -1;
        }

        public long TransportTrace(long aID_PARENT, DateTime? aDATE_BEGIN = null, DateTime? aDATE_END = null, string aFILE_NAME = null, string aPROCEDURE = null, string aTYPE = null, string aTITLE = null, string aDESCRIPTION = null)
        {
            // This holds for any LogLevel of zero or less, so Trace is skipped whenever LogLevel
            // is positive.
            if (m_ReplTransportConfig.REPLICATION_TRANSPORT_LOG2_LogLevel <= 0)
            {
                long aIdLog = Run_USP_REPLICATION_TRANSPORT_LOG2_SAVE2(aID_PARENT, aDATE_BEGIN, aDATE_END, aFILE_NAME, aPROCEDURE, aTYPE, aTITLE, aDESCRIPTION);

                return aIdLog;
            }

            return -1;
        }
        #endregion
    }
}
