using System;
using ralraRex.MetaData.Server;

namespace ralraRex.UpdateServer.Tasks
{
	/// <summary>
	/// Задача обновления ключевых слов
	/// </summary>
	public class UpdateKeywordsTask : ITask, IDisposable
	{
		private readonly UpdateKeywordsTaskSettings _settings;

		/// <summary>
		/// Создает и инициализирует объект <see cref="UpdateKeywordsTask"/> 
		/// </summary>
		/// <param name="settings">Настройки задачи</param>
		public UpdateKeywordsTask(UpdateKeywordsTaskSettings settings)
		{
			_settings = settings;
		}

		/// <summary>
		/// Выполняет освобождение всех занятых ресурсов
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// Выполняет задачу
		/// </summary>
		public void Execute()
		{
			// A zero or negative batch size makes this run do nothing; the panel's initial value
			// is zero.
			if (_settings.Limit <= 0) { return; }

			const string storedProcedureName = "KEYWORDS_LINKS_UPDATE_MANUAL";

			// The catalogue is passed as its enum member name, so renaming a KeywordsDictionary
			// member changes what the procedure receives.
			var sqlParameters = new[]
			{
				CustomDataService.CreateSqlParameter("@SELECTOR", System.Data.SqlDbType.VarChar, 11, _settings.KeywordsType.ToString()),
				CustomDataService.CreateSqlParameter("@LIMIT", System.Data.SqlDbType.Int, _settings.Limit)
			};

			var customContext =
				CustomDataService.ExecStoredProc(storedProcedureName, sqlParameters);

			customContext.AsNonQuery();
		}

		/// <summary>
		/// Сообщает о ходе состояния задачи
		/// </summary>
		public event Action<TaskProgressEventArgs> Progress;
	}
}
