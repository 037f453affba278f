using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.Common;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Interfaces;

namespace ralraRex.MetaData.Server
{
	/// <summary>
	/// Runs SQL text on the server's database and hands back the result sets. Without a
	/// connection string of its own it works on the one the server is configured with
	/// (BLProvider, from the ConnectionString setting).
	/// </summary>
	public class DataService_BL : ServerComponent, IDataService
	{
		private readonly string connectionString;

		public DataService_BL()
		{
		}

		public DataService_BL(string connectionString)
		{
			this.connectionString = connectionString;
		}

		public string ConnectionString
		{
			get { return connectionString ?? BLProvider.Current.ConnectionString; }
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
	}
}
