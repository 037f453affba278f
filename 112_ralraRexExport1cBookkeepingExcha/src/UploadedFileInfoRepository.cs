using System;
using System.Data.SqlClient;
using Dapper;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;

namespace ralraRex.Export1c.BookkeepingExchange
{
	/// <summary>
	/// Работает с таблицей, хранящей информацию о выгруженных файлах
	/// </summary>
	public class UploadedFileInfoRepository
	{
		/// <summary>
		/// Получить номер последнего выгруженного файла
		/// </summary>
		public long GetLastFileNumber()
		{
			using (var con = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
			{
				try
				{
					con.OpenConnection();
					// With an empty table MAX is NULL, ISNULL turns it into 0, and the first file
					// number is 1.
					const string query = "SELECT ISNULL(MAX(NUMBER),0) " +
					                     "FROM BOOKKEEPING_EXPORT_FILE";

					var number = con.QuerySingleOrDefault<long>(query);

					// Number and save are separate calls with no lock or transaction, so two
					// concurrent uploads can get the same number.
					return number + 1;
				}
				catch (Exception)
				{
					// Any database error is replaced by this message and the original exception is
					// dropped.
					throw new InvalidOperationException("Не удалось сформировать имя файла выгрузки в 1С Бухгалтерию");
				}
			}
		}
		
		/// <summary>
		/// Сохранить информацию о новом файле
		/// </summary>
		public void SaveNewFileInfo(long number)
		{
			using (var con = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
			{
				// The name is built before the try so that it can be included in the error
				// message.
				var fileName = GetNameWithNumber(number);

				try
				{
					con.OpenConnection();
					const string queryString = 
						@"INSERT INTO BOOKKEEPING_EXPORT_FILE 
                                          (ID_BOOKKEEPING_EXPORT_FILE_GLOBAL, NUMBER, FULL_NAME, STATUS) 
                                           SELECT @id, @number, @fullName, @status";

					// Status is stored as the enum's integer value; FileCreated is 0.
					con.ExecuteScalar(queryString, new { id = Guid.NewGuid().ToString(), number, fullName = fileName, status = (int)ExchangeFileStatus.FileCreated });
				}
				catch
				{
					throw new InvalidOperationException(string.Format("Не удалось сохранить данные о выгруженном файле {0}", fileName));
				}
			}
		}

		/// <summary>
		/// Установить для файла тротатус 'файл ответ получен'
		/// </summary>
		public void UpdateFileStatusToResponceReceived(long number)
		{
			UpdateFileStatusByNumber(number, ExchangeFileStatus.ResponseReceived);
		}

		/// <summary>
		/// Установить для файла статус 'ошибка при обработке файла ответа'
		/// </summary>
		public void UpdateFileStatusToResponceParsingFaild(long number)
		{
			UpdateFileStatusByNumber(number, ExchangeFileStatus.ResponseParsingError);
		}

		/// <summary>
		/// Сформировать имя файла по порядковому номеру
		/// </summary>
		/// <param name="number">Порядковый номер файла</param>
		public string GetNameWithNumber(long number)
		{
			// Number 7 gives "TO7.dbf"; numbers are not zero-padded.
			return string.Format("TO{0}.dbf", number);
		}

		private void UpdateFileStatusByNumber(long number, ExchangeFileStatus status)
		{
			using (var con = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
			{
				con.OpenConnection();

				// Matches by NUMBER only; if no row has that number, nothing changes and no error
				// is raised.
				const string queryString = "UPDATE BOOKKEEPING_EXPORT_FILE SET STATUS = @status WHERE NUMBER = @number";
				con.ExecuteScalar(queryString, new { status = (int)status, number });
			}
		}
	}
}
