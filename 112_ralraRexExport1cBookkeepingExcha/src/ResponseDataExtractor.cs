using System;
using System.Data.SqlClient;
using System.IO;
using Dapper;
using ralraRex.CommonEx.AccessPoint;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Export1c.BookkeepingExchange
{
	/// <summary>
	/// Класс для извлечения данных об успешно/неуспешно загруженных операциях из файлов ответов 
	/// </summary>
	public class ResponseDataExtractor : IResponseDataExtractor
	{
		private readonly IAccessPointManager _manager;

		/// <summary>
		/// Конструктор
		/// </summary>
		public ResponseDataExtractor(IAccessPointManager manager)
		{
			if (manager == null)
			{
				throw new ArgumentException("manager");
			}

			_manager = manager;
		}

		/// <summary>
		/// Извлечь данные из файла ответа 
		/// </summary>
		/// <param name="fileInfo">Информация о файле ответа</param> 
		public void Extract(IResponceFileInfo fileInfo)
		{
			var tempDir = Utils.TempDir();
			var tempFileName = Path.Combine(tempDir, fileInfo.FileName);

			try
			{
				//перемещаем файл ответ в локальный каталог, так как функции работы с dbf в SQL работают только с локальными файлами
				_manager.Receive(fileInfo.FilePath, tempFileName);

				using (var conn = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
				{
					conn.OpenConnection();
					const string queryString = "exec USP_SAVE_1C_BOOKKEEPING_RESPONCES @dir, @fileName";
					conn.Execute(queryString, new { dir = tempDir, fileName = fileInfo.FileName });
				}
			}
			catch (Exception ex)
			{
				// Rethrowing with "throw ex" resets the stack trace to this line.
				throw ex;
			}
			finally
			{
				// The local copy is removed whether or not the procedure succeeded.
				if (File.Exists(tempFileName))
				{
					File.Delete(tempFileName);
				}
			}
		}
	}
}
