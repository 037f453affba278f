using System;
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData.Server;

namespace ralraRex.MetaData.Locks
{
	/// <summary>
	/// A SQL Server application lock (sp_getapplock) of the connection's session on the resource
	/// "Entity:Key": it is held until Release, Dispose or the end of the session. The connection
	/// is opened by the caller.
	/// </summary>
	public class MsSqlGetAppLockWrapper : IPersistentConnectionLock
	{
		private readonly SqlConnection connection;
		private readonly string entity;
		private readonly string key;
		private bool locked;

		public MsSqlGetAppLockWrapper(SqlConnection connection, string entity, string key)
		{
			this.connection = connection;
			this.entity = entity;
			this.key = key;
		}

		public string Entity
		{
			get { return entity; }
		}

		public string Key
		{
			get { return key; }
		}

		public string Resource
		{
			get { return entity + ":" + key; }
		}

		/// <summary>
		/// sp_getapplock answers 0 or 1 when the lock is granted, below zero when it is not
		/// (timeout, deadlock).
		/// </summary>
		public bool TryLock(TimeSpan timeout)
		{
			using (SqlCommand command = new SqlCommand("sp_getapplock", connection))
			{
				command.CommandType = CommandType.StoredProcedure;
				command.CommandTimeout = 0;
				command.Parameters.AddWithValue("@Resource", Resource);
				command.Parameters.AddWithValue("@LockMode", "Exclusive");
				command.Parameters.AddWithValue("@LockOwner", "Session");
				command.Parameters.AddWithValue("@LockTimeout", (int)timeout.TotalMilliseconds);
				SqlParameter result = command.Parameters.Add("@Result", SqlDbType.Int);
				result.Direction = ParameterDirection.ReturnValue;
				command.ExecuteNonQuery();
				locked = (int)result.Value >= 0;
				return locked;
			}
		}

		public void Release()
		{
			if (!locked)
				return;
			using (SqlCommand command = new SqlCommand("sp_releaseapplock", connection))
			{
				command.CommandType = CommandType.StoredProcedure;
				command.Parameters.AddWithValue("@Resource", Resource);
				command.Parameters.AddWithValue("@LockOwner", "Session");
				command.ExecuteNonQuery();
			}
			locked = false;
		}

		/// <summary>
		/// Releases a lock still held while its connection is open.
		/// </summary>
		public void Dispose()
		{
			if (locked && connection.State == ConnectionState.Open)
				Release();
		}
	}
}
