using System;
using System.IO;

namespace ralraRex.Export1c.BookkeepingExchange
{
	/// <summary>
	/// Информация о файле ответа, полученном в конечной точке протокола типа FILE
	/// </summary>
	public class FileProtocolResponceFileInfo:IResponceFileInfo
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		public  FileProtocolResponceFileInfo(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentException("path");
			}

			FilePath = path; 
			FileName = Path.GetFileName(path);
			// Derived from the full path; GetNumberFromName strips it to the bare name itself.
			Number = GetNumberFromName(path);
			// A fresh random name per instance, e.g. "<guid>.dbf", so two responses never share a
			// temp file.
			TempName = string.Format("{0}.dbf",Guid.NewGuid());
		}

		/// <summary>
		/// Полный путь к файлу
		/// </summary>
		public string FilePath { get; private set; }
		
		/// <summary>
		/// Временный файл, в который сохраняется файл ответа
		/// </summary>
		public string TempName { get; private set; }
		
		/// <summary>
		/// Порядаковый номер файла ответа
		/// </summary>
		public int Number { get; private set; }
		
		/// <summary>
		/// Статус обработки файла ответа
		/// </summary>
		public bool Status { get; private set; }

		/// <summary>
		/// Последняя зафиксированная ошибка
		/// </summary>
		public string LastError { get; private set; }
		
		/// <summary>
		/// Имя файла
		/// </summary>
		public string FileName { get; private set; }

		/// <summary>
		/// Отметить файл как обработанный
		/// </summary>
		public void MarkAsHandled()
		{
			Status = true;
		}
	
		/// <summary>
		/// Отметить файл как обработанный с ошибкой
		/// </summary>		
		public void MarkAsHandlingFaild(Exception ex)
		{
			Status = false;
			LastError = ex.Message;
		}
		
		/// <summary>
		/// Drops the first character of the name without extension and parses the rest: "R15.dbf"
		/// gives 15. If parsing fails, TryParse sets the result to 0, not -1.
		/// </summary>
		private int GetNumberFromName(string name)
		{
			var result = -1;

			if (string.IsNullOrEmpty(name) == false)
			{
				var withoutExt = Path.GetFileNameWithoutExtension(name);
				// A one-character name gives an empty string here, which parses to 0; an empty
				// name without extension (".dbf") makes Substring throw.
				var nb = withoutExt.Substring(1, withoutExt.Length - 1);

				int.TryParse(nb, out result);
			}
					
			return result;
		}
	}
}
