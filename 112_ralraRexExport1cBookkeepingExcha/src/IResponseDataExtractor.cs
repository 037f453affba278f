namespace ralraRex.Export1c.BookkeepingExchange
{
	/// <summary>
	/// Интерфейс для класса для извлечения данных об успешно/неуспешно загруженных операциях из файлов ответов 
	/// </summary>
	public interface IResponseDataExtractor
	{
		/// <summary>
		/// Извлечь данные из файла ответа 
		/// </summary>
		/// <param name="fileInfo">Информация о файле ответа</param>
		void Extract(IResponceFileInfo fileInfo);
	}
}
