using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace ralraRex.UpdateServer.Tasks.UpdateInvoiceOutStatus
{
	/// <summary>
	/// Работа с базой данных для актуализации статусов
	/// </summary>
	internal class AutoExportBl
	{
		private string _connectionString;

		/// <summary>
		/// Строка подключения
		/// </summary>
		public string ConnectionString
		{
			get
			{
				// Cached only once a non-empty value is read; a missing setting is looked up again
				// on each call.
				if (!string.IsNullOrEmpty(_connectionString))
					return _connectionString;
				
				return _connectionString = ConfigurationManager.AppSettings["ConnectionString"];
			}
		}

		/// <summary>
		/// Проводит актуализацию статусов готовых к отгрузке рейсов, расходных накладных и актов возврата от покупателя
		/// по указанному в системе времени
		/// </summary>
		public void SetStatusReadyByDatetime()
		{
			// A new connection per call, closed by using even if the procedure fails.
			using (SqlConnection conn = new SqlConnection(ConnectionString))
			using (SqlCommand cmd = new SqlCommand("USP_TYPAL_ROUTE_ROUND_READY_BY_DATE", conn) { CommandType = CommandType.StoredProcedure })
			{
				conn.Open();
				cmd.ExecuteNonQuery();
			}
		}
	}
}
