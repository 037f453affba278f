using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Interfaces;

namespace ralraRex.MetaData.Server
{
	/// <summary>
	/// Runs SQL text on the server's database and hands back the result sets. Without a
	/// connection string of its own it works on the one of ConnectionStringProvider.Current (the
	/// server's configured one unless the program set another).
	/// </summary>
	public class DataService_BL : ServerComponent, IDataService
	{
		private string connectionString;

		public DataService_BL()
		{
		}

		public DataService_BL(string connectionString)
		{
			this.connectionString = connectionString;
		}

		/// <summary>
		/// The data layer runs on SQL Server alone; the provider is taken as that.
		/// </summary>
		public DataService_BL(string connectionString, EDbProvider provider)
			: this(connectionString)
		{
		}

		public string ConnectionString
		{
			get { return connectionString ?? ConnectionStringProvider.Current.ConnectionString; }
			set { connectionString = value; }
		}

		/// <summary>
		/// A new, closed connection to the server's database.
		/// </summary>
		public static SqlConnection CreateConnection()
		{
			return new SqlConnection(ConnectionStringProvider.Current.ConnectionString);
		}

		public DataSet Execute(string query)
		{
			return Execute(query, null);
		}

		/// <summary>
		/// Each parameter goes to the command under its name with the value of GetDbValue.
		/// </summary>
		public DataSet Execute(string query, List<MetaParameter> parameters)
		{
			using (SqlConnection connection = new SqlConnection(ConnectionString))
			using (SqlCommand command = new SqlCommand(query, connection))
			{
				if (parameters != null)
				{
					foreach (MetaParameter parameter in parameters)
						command.Parameters.AddWithValue(parameter.Name, parameter.GetDbValue());
				}
				DataSet result = new DataSet();
				new SqlDataAdapter(command).Fill(result);
				return result;
			}
		}

		public object ExecuteScalar(string query)
		{
			using (SqlConnection connection = new SqlConnection(ConnectionString))
			using (SqlCommand command = new SqlCommand(query, connection))
			{
				connection.Open();
				return command.ExecuteScalar();
			}
		}

		/// <summary>
		/// The date and time of the database server.
		/// </summary>
		public DateTime GetServerDateTime()
		{
			return (DateTime)ExecuteScalar("select getdate()");
		}

		/// <summary>
		/// Runs a script of the stored procedures a plug-in carries (code page 1251, batches
		/// parted by GO lines) on the database, batch by batch.
		/// </summary>
		public static void CreateStoredProcFromEmbeddedResources(string connectionString, Stream script)
		{
			string text;
			using (StreamReader reader = new StreamReader(script, Encoding.GetEncoding(1251)))
				text = reader.ReadToEnd();
			using (SqlConnection connection = new SqlConnection(connectionString))
			{
				connection.Open();
				foreach (string batch in SplitBatches(text))
				{
					using (SqlCommand command = new SqlCommand(batch, connection))
					{
						command.CommandTimeout = 0;
						command.ExecuteNonQuery();
					}
				}
			}
		}

		internal static List<string> SplitBatches(string script)
		{
			List<string> batches = new List<string>();
			foreach (string batch in Regex.Split(script, @"^\s*GO\s*;?\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
			{
				if (batch.Trim().Length > 0)
					batches.Add(batch);
			}
			return batches;
		}
	}
}
