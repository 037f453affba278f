using System;
using System.Data.SqlClient;
using ralraRex.MetaData.Server;

namespace ralraRex.UpdateServer
{
	/// <summary>
	/// Настройки оповещения о плане обновления (параметры SYS_OPTION базы): включено ли
	/// оповещение, за сколько дней до критической даты оно начинается и через сколько часов
	/// повторяется.
	/// </summary>
	internal class UpdateInformingSettings
	{
		public bool IsInformingEnabled { get; private set; }

		public int InformingDaysCount { get; private set; }

		/// <summary>
		/// Интервал между оповещениями клиентов, в часах.
		/// </summary>
		public int IntervalLength { get; private set; }

		/// <summary>
		/// Без записи в базе оповещение выключено.
		/// </summary>
		public static UpdateInformingSettings GetFromDatabase()
		{
			var result = new UpdateInformingSettings();
			using (var connection = new SqlConnection(new DataService_BL().ConnectionString))
			{
				connection.Open();
				var command = new SqlCommand(
					"SELECT (SELECT TOP 1 VALUE FROM dbo.SYS_OPTION WHERE CODE = @ENABLED), (SELECT TOP 1 VALUE FROM dbo.SYS_OPTION WHERE CODE = @DAYS), (SELECT TOP 1 VALUE FROM dbo.SYS_OPTION WHERE CODE = @INTERVAL)",
					connection);
				command.Parameters.AddWithValue("@ENABLED", "UPDATE_INFORMING_ENABLED");
				command.Parameters.AddWithValue("@DAYS", "UPDATE_INFORMING_DAYS_COUNT");
				command.Parameters.AddWithValue("@INTERVAL", "UPDATE_INFORMING_INTERVAL_HOURS");
				using (var reader = command.ExecuteReader())
				{
					if (reader.Read())
					{
						var enabled = reader.IsDBNull(0) ? null : Convert.ToString(reader.GetValue(0));
						var days = reader.IsDBNull(1) ? null : Convert.ToString(reader.GetValue(1));
						var interval = reader.IsDBNull(2) ? null : Convert.ToString(reader.GetValue(2));
						int count, hours;
						result.IsInformingEnabled = enabled == "1" || string.Equals(enabled, "true", StringComparison.OrdinalIgnoreCase);
						result.InformingDaysCount = int.TryParse(days, out count) ? count : 0;
						result.IntervalLength = int.TryParse(interval, out hours) ? hours : 0;
					}
				}
			}
			return result;
		}
	}
}
