namespace ralraRex.Export1c.BookkeepingExchange
{
	/// <summary>
	/// Статус выгрузки файла
	/// </summary>
	internal enum ExchangeFileStatus
	{		
		/// <summary>
		/// Файл выгружен
		/// </summary>
		FileCreated = 0,
		
		/// <summary>
		/// Файл ответ получен
		/// </summary>
		ResponseReceived = 1,
		
		/// <summary>
		/// Ошибка при обработке файла ответа
		/// </summary>
		ResponseParsingError = 2

	}
}
