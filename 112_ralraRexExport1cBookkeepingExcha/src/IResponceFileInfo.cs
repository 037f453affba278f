using System;

namespace ralraRex.Export1c.BookkeepingExchange
{
	/// <summary>
	/// Информация о файле ответа
	/// </summary>
	public interface IResponceFileInfo
	{
		/// <summary>
		/// Полный путь к файлу
		/// </summary>
		string FilePath { get; }
		
		/// <summary>
		/// Имя файла
		/// </summary>
		string FileName { get; }
		
		/// <summary>
		/// Порядковый номер файла
		/// </summary>
		int Number { get; }
		
		/// <summary>
		/// Статус обработки файла
		/// </summary>
		bool Status { get; }

		/// <summary>
		/// Последняя зафиксированная ошибка
		/// </summary>
		string LastError { get; }

		/// <summary>
		/// Отметить файл как обработанный
		/// </summary>
		void MarkAsHandled();
		
		/// <summary>
		/// Отметить файл как обработанный с ошибкой
		/// </summary>
		/// <param name="ex">Ошибка при обработке</param>
		void MarkAsHandlingFaild(Exception ex);
	}
}
