/*
 * Takes and releases named application locks through stored procedures on one static SqlConnection
 * shared by every caller in the process. The ConnectionDb getter creates that connection from
 * DbAccessor.ConnectionStringApp on first use and reopens it whenever it is not open, so the three
 * methods work through the same session. GetAppLock and ReleaseAppLock send the enum member's
 * name, not its number, as the resource and count any non-negative return value as success.
 * ReleaseAppLockForce closes the shared connection rather than releasing a lock by name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ralraRex.Replication.Domain.DAL;

namespace ralraRex.Replication.Domain.AppLock
{
    public static class PrinotoAppLock
    {
        #region accessors

        private static SqlConnection mConnectionDb;
        /// <summary>
        /// If the connection string is null or empty, nothing is created or opened and the field is
        /// returned as it stands, which is null until a connection has once been made.
        /// </summary>
        private static SqlConnection ConnectionDb
        {
            get
            {
                if (!String.IsNullOrEmpty(DbAccessor.ConnectionStringApp))
                {
                    if (mConnectionDb == null)
                    {
                        mConnectionDb = new SqlConnection(DbAccessor.ConnectionStringApp);
                    }

                    if (mConnectionDb.State != ConnectionState.Open)
                    {
                        mConnectionDb.Open();
                    }


                }

                return mConnectionDb;
            }
        }

        #endregion

        #region public
        public static bool GetAppLock(EAppLockResource aAppLockResource, out string aMsg)
        {
            var lCommand = new SqlCommand("REPL_GETAPPLOCK", ConnectionDb) { CommandType = CommandType.StoredProcedure };

            lCommand.Parameters.Add(new SqlParameter("@RESOURCE", SqlDbType.NVarChar)).Value = aAppLockResource.ToString();
            // @MSG is sized at 500; when the procedure leaves it null, Convert.ToString turns
            // DBNull into an empty string.
            lCommand.Parameters.Add(new SqlParameter("@MSG", SqlDbType.NVarChar, 500) { Direction = ParameterDirection.Output });
            lCommand.Parameters.Add(new SqlParameter("ReturnValue", SqlDbType.Int) { Direction = ParameterDirection.ReturnValue });
            lCommand.ExecuteNonQuery();

            object lMsgAr = lCommand.Parameters["@MSG"].Value;
            aMsg = Convert.ToString(lMsgAr);

            Int32 lRet = (Int32)lCommand.Parameters["ReturnValue"].Value;

            return (lRet >= 0);
        }

        public static bool ReleaseAppLock(EAppLockResource aAppLockResource)
        {
            if (ConnectionDb == null) return false;

            var lCommand = new SqlCommand("SP_RELEASEAPPLOCK", mConnectionDb) { CommandType = CommandType.StoredProcedure };
            lCommand.Parameters.Add(new SqlParameter("@Resource", SqlDbType.NVarChar)).Value = aAppLockResource.ToString();
            // LockOwner 'Session' ties the release to the session that holds the lock, which is
            // why this goes through the same shared connection as GetAppLock.
            lCommand.Parameters.Add(new SqlParameter("@LockOwner", SqlDbType.NVarChar)).Value = "Session";
            lCommand.Parameters.Add(new SqlParameter("ReturnValue", SqlDbType.Int) { Direction = ParameterDirection.ReturnValue });
            lCommand.ExecuteNonQuery();
            Int32 lRet = (Int32)lCommand.Parameters["ReturnValue"].Value;

            return (lRet >= 0);
        }

        /// <summary>
        /// release all locks in app, call when all transaction made
        /// </summary>
        /// <returns></returns>
        public static bool ReleaseAppLockForce()
        {
            // Returns true even when there was never a connection to close.
            if (ConnectionDb == null) return true;

            if (ConnectionDb.State == ConnectionState.Open)
            {
                ConnectionDb.Close();
            }

            return true;
        }
        #endregion
    }
}
