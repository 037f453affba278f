using System;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Глобальный идентификатор записи базы данных (склада, группы товаров) в сохраняемых
	/// настройках.
	/// </summary>
	[Serializable]
	public class DB_IDENTIFIER
	{
		public Guid Guid { get; set; }
	}
}
