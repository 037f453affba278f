/*
 * Stores and reads per-shop key/value settings in dbo.ESHOP_ENVIRONMENT. Each typed getter or
 * setter maps to one column (AS_INT, AS_BIT, AS_LONG, AS_STRING or AS_DATETIME) and passes it to
 * the generic Get or Set. Both open a fresh connection per call and, when no shop id is passed,
 * use the shop flagged IS_DEFAULT = 1. Reads fall back to the caller's default when the key or the
 * column value is absent, and writes update the existing row for the shop and key or insert a new
 * one.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Dapper;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;

namespace ralraRex.EShop.Core.Infrastructure
{
	public class EshopEnvironment : IEshopEnvironment
	{
		#region Members

		private const string AsInt = "AS_INT";
		private const string AsBit = "AS_BIT";
		private const string AsLong = "AS_LONG";
		private const string AsString = "AS_STRING";
		private const string AsDateTime = "AS_DATETIME";
		private readonly IConnectionStringProvider _connectionStringProvider;

		#endregion

		#region Constructors

		public EshopEnvironment(IConnectionStringProvider connectionStringProvider)
		{
			if (connectionStringProvider == null)
			{
				throw new ArgumentNullException("connectionStringProvider");
			}
			_connectionStringProvider = connectionStringProvider;
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Resolves the shop id, then selects only the named column for that shop and key.
		/// QuerySingle throws if dbo.ESHOP has no default shop row, so callers passing a null
		/// idShop need such a row to exist.
		/// </summary>
		private T Get<T>(string key, T defaultValue, string columnName, Guid? idShop)
		{
			using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
			{
				connection.OpenConnection();
				var id = idShop ?? connection.QuerySingle<Guid>(
					"SELECT TOP 1 ID_ESHOP_GLOBAL FROM dbo.ESHOP WHERE IS_DEFAULT = 1");
				var query = string.Format("SELECT TOP 1 {0} FROM dbo.ESHOP_ENVIRONMENT" +
					" WHERE ID_ESHOP_GLOBAL = @ID_ESHOP AND [KEY] = @KEY",
					columnName);
				var p = connection.QuerySingleOrDefault(query, new { ID_ESHOP = id, KEY = key });
				// The untyped Dapper row is read by column name through its dictionary view. When
				// no row matches, it is null here.
				var value = (IDictionary<string, object>) p;
				var v = value != null ? value[columnName] : null;
				// A missing row or a NULL column yields defaultValue. Otherwise the object is
				// unboxed, so its stored type must match T exactly (an int column for GetInt, for
				// example) or the cast throws.
				return v == null ? defaultValue : (T) v;
			}
		}

		/// <summary>
		/// Upserts the value. If a row for the shop and key exists, only the named column is
		/// updated. Otherwise a row is inserted that fills the shop id, the key and that one
		/// column.
		/// </summary>
		private void Set<T>(string key, T value, string columnName, Guid? idShop)
		{
			using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
			{
				connection.OpenConnection();
				var id = idShop ?? connection.QuerySingleOrDefault<Guid>(
					"SELECT TOP 1 ID_ESHOP_GLOBAL FROM dbo.ESHOP WHERE IS_DEFAULT = 1");
				var query = @"
IF EXISTS (SELECT TOP 1 " + columnName + @" FROM dbo.ESHOP_ENVIRONMENT
    WHERE ID_ESHOP_GLOBAL = @ID_ESHOP AND [KEY] = @KEY)
    UPDATE dbo.ESHOP_ENVIRONMENT SET " + columnName + @" = @VALUE
        FROM dbo.ESHOP_ENVIRONMENT
        WHERE ID_ESHOP_GLOBAL = @ID_ESHOP AND [KEY] = @KEY
ELSE 
    INSERT INTO dbo.ESHOP_ENVIRONMENT (ID_ESHOP_GLOBAL, [KEY], " + columnName + @")
    VALUES (@ID_ESHOP, @KEY, @VALUE)";
				connection.Query(query, new { VALUE = value, ID_ESHOP = id, KEY = key });
			}
		}

		#endregion

		#region IEshopEnvironment methods

		public bool GetBool(string key, bool defaultValue, Guid? idShop = null)
		{
			return Get(key, defaultValue, AsBit, idShop);
		}

		public int GetInt(string key, int defaultValue, Guid? idShop = null)
		{
			return Get(key, defaultValue, AsInt, idShop);
		}

		public long GetLong(string key, long defaultValue, Guid? idShop = null)
		{
			return Get(key, defaultValue, AsLong, idShop);
		}

		public string GetString(string key, string defaultValue, Guid? idShop = null)
		{
			return Get(key, defaultValue, AsString, idShop);
		}

		public DateTime GetDateTime(string key, DateTime defaultValue, Guid? idShop = null)
		{
			return Get(key, defaultValue, AsDateTime, idShop);
		}

		public void SetBool(string key, bool value, Guid? idShop = null)
		{
			Set(key, value, AsBit, idShop);
		}

		public void SetInt(string key, int value, Guid? idShop = null)
		{
			Set(key, value, AsInt, idShop);
		}

		public void SetLong(string key, long value, Guid? idShop = null)
		{
			Set(key, value, AsLong, idShop);
		}

		/// <summary>
		/// Writes the bool into the AS_STRING column through the same upsert as the string
		/// overload.
		/// </summary>
		public void SetString(string key, bool value, Guid? idShop = null)
		{
			Set(key, value, AsString, idShop);
		}

		public void SetString(string key, string value, Guid? idShop = null)
		{
			Set(key, value, AsString, idShop);
		}

		public void SetDateTime(string key, DateTime value, Guid? idShop = null)
		{
			Set(key, value, AsDateTime, idShop);
		}

		#endregion
	}
}
