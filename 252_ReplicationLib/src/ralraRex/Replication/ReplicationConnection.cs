/*
 * Keeps one process-wide SqlConnection for replication work and runs commands and application
 * locks over it. Connection creates it lazily and reopens it when it is closed or broken. The
 * Execute helpers and the lock methods all use it, so session-owned locks last as long as that
 * connection. A cached flag records that an RDWH lock was seen, so
 * ThrowAbortReplicationIfExistsRDwhAppLock can stop long loops without querying again.
 * InvalidateCash clears the flag on reopen, on close and on lock release.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ReplicationLib;
using ReplicationLib.ReplConfig;
using ReplicationShared;

namespace ralraRex.Replication
{
	public static class ReplicationConnection
	{
		/// <summary>
		/// Null until first use and again after CloseConnection, so the next access builds a new
		/// connection.
		/// </summary>
		static SqlConnection mConnection;

		static bool isAppLockRdwhExists = false;

		public static SqlConnection Connection
		{
			get
			{
				if (mConnection == null)
				{
					var dsBl = new DataService_BL();
					// ConnectionString is set only here, when the connection is first built.
					ConnectionString = dsBl.ConnectionString;
					var cs = new SqlConnectionStringBuilder(ConnectionString);
					// The application name labels this connection's sessions on the server.
					cs.ApplicationName = "ef2_replication";
					mConnection = new SqlConnection(cs.ConnectionString);
				}

				if (mConnection.State == ConnectionState.Broken || mConnection.State == ConnectionState.Closed)
				{
					mConnection.Open();
				}
				return mConnection;
			}
		}

		/// <summary>
		/// Строка подключения
		/// </summary>
		public static string ConnectionString
		{
			get;
			private set;
		}

		public static void OpenConnection()
		{
			if (Connection.State == ConnectionState.Broken || Connection.State == ConnectionState.Closed)
			{
				InvalidateCash();
				Connection.Open();
			}
		}

		public static void CloseConnection()
		{
			InvalidateCash();
			
			mConnection.Close();
			mConnection.Dispose();
			mConnection = null;
		}

		public static void CloseConnection(EReplicationLockResource resourceName)
        {
			ReleaseAppLock(resourceName);
			CloseConnection();
		}

		public static DataSet Execute(string cmdText)
		{
			using (var cmd = new SqlCommand(cmdText, Connection))
			{
				using (var ra = new SqlDataAdapter(cmd))
				{
					// Timeout of 7200 seconds, which is two hours. Fill leaves the shared
					// connection open because it was already open.
					cmd.CommandTimeout = 7200;
					cmd.CommandType = CommandType.Text;
					var dsQuery = new DataSet();
					ra.Fill(dsQuery);
					return dsQuery;
				}
			}
		}

		public static DataSet Execute(System.Data.SqlClient.SqlCommand cmd)
		{
			// Any connection already set on cmd is replaced. Disposing cmd stays with the caller.
			cmd.Connection = Connection;
			using (var ra = new SqlDataAdapter(cmd))
			{
				cmd.CommandTimeout = 7200;
				var dsQuery = new DataSet();
				ra.Fill(dsQuery);
				return dsQuery;
			}
		}

		public static int ExecuteNonQuery(string cmdText)
		{
			using (var cmd = new SqlCommand(cmdText, Connection))
			{
				cmd.CommandTimeout = 7200;
				cmd.CommandType = CommandType.Text;
				return cmd.ExecuteNonQuery();
			}
		}



		public static bool SetAppLockWithWait(EReplicationLockResource aResource, int aMaxSecWait = 600)
		{
			var msg = string.Empty;
			return SetAppLockWithWait(aResource, out msg, aMaxSecWait);
		}

		public static bool SetAppLockWithWait(EReplicationLockResource aResource, out string msg, int aMaxSecWait = 600)
		{
			// Polls every 5 seconds until the lock is set or the deadline passes. Example: with
			// the default 600, attempts start at about 0, 5, 10 and so on seconds, and the loop
			// stops after the first failure past 600 s. Each attempt's own duration, up to its 300
			// s timeout, adds to this.
			var tBegin = DateTime.Now;
			var tEnd = tBegin.AddSeconds(aMaxSecWait);
			var lockSet = false;
			while (true)
			{
				lockSet = ReplicationConnection.SetAppLock(aResource, out msg);
				if (lockSet || DateTime.Now > tEnd)
				{
					break;
				}
				System.Threading.Thread.Sleep(5000);
			}

			return lockSet;
		}

		public static bool SetAppLock(EReplicationLockResource resourceName)
		{
			var msg = string.Empty;
			return SetAppLock(resourceName, out msg);
		}

		public static bool SetAppLock(EReplicationLockResource resourceName, out string msg)
        {
			msg = string.Empty;

			// When replication is not configured, no lock is taken and success is reported.
			if (!Replication_BL.HasReplication())
            {
				return true;
			}

			var cmd = new SqlCommandEx("REPL_GETAPPLOCK", Connection);
			cmd.CommandType = CommandType.StoredProcedure;
			var prmResource = cmd.Parameters.Add("@RESOURCE", SqlDbType.NVarChar, 32);
			prmResource.Value = resourceName.ToString();
			prmResource.Direction = ParameterDirection.Input;
			var prmMsg = cmd.Parameters.Add("@MSG", SqlDbType.VarChar, 500);
			prmMsg.Direction = ParameterDirection.Output;
			var prm = cmd.Parameters.Add("ReturnValue", SqlDbType.Int);
			prm.Direction = ParameterDirection.ReturnValue;
			try
			{
				cmd.SqlCommand.CommandTimeout = 300;
				cmd.ExecuteNonQuery();
				var value = (int)cmd.Parameters["ReturnValue"].Value;
				// Return values 0 and 1 count as success. Any other value fails, with @MSG as the
				// reason. Exceptions are caught and also reported as false with a message.
				if (value != 0 && value != 1)
				{
					var dbValue = cmd.Parameters["@MSG"].Value;
					var sValue = Convert.IsDBNull(dbValue) ? string.Empty : Convert.ToString(dbValue);
					msg = "Не удалось установить блокировку: " + sValue;
					ReplicationUtils.WriteLog(msg);

					return false;
				}

				return true;
			}
			catch (Exception ex)
			{
				msg = "Ошибка при установке блокировки репликации: " + ex.Message;
				ReplicationUtils.WriteLog(msg);
				return false;
			}
		}

		public static void ReleaseAppLock(EReplicationLockResource resourceName)
        {
			try
			{
				// The lock is owned by the session, so it must be released on the same shared
				// connection that took it. Errors are ignored.
				Connection.Execute("SP_RELEASEAPPLOCK", new { Resource = resourceName.ToString(), LockOwner = "Session" }, commandType: CommandType.StoredProcedure);
				InvalidateCash();
			}
			catch { }
		}

		public static bool CheckAppLock(EReplicationLockResource resourceName)
        {
			var resourceNameStr = resourceName.ToString().ToUpper();
			var lS = Connection.Query<REPL_APPLOCK_ITEM>("REPL_APPLOCK_LIST", commandTimeout: 300, commandType: CommandType.StoredProcedure).ToList();
			// Resource names are compared case-insensitively.
			return lS.Any(i => i.RESOURCE.ToUpper() == resourceNameStr);
		}

		public static void ThrowAbortReplicationIfExistsRDwhAppLock()
        {
			// A found lock is cached. While none is found, the lock list is queried on every call.
			isAppLockRdwhExists = isAppLockRdwhExists ? isAppLockRdwhExists : ReplicationConnection.CheckAppLock(EReplicationLockResource.RDWH);
			if (isAppLockRdwhExists)
            {
				throw new AbortReplicationException("Обнаружена RDWH блокировка");
			}
		}

		public static void InvalidateCash()
        {
			isAppLockRdwhExists = false;
		}
	}
}
