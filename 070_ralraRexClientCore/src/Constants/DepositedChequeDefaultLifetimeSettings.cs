using ralraRex.MetaData.Server;

namespace ralraRex.Client.Core.Constants
{
	/// <summary>
	/// Класс, содержащий параметры по умолчанию для первоначального заполнения
	/// настроек времени жизни элементов в списке "Продажа без х/у по дисконтным кассовым чекам".
	/// </summary>
	internal class DepositedChequeDefaultLifetimeSettings
	{
		/// <summary>
		/// Временное отключение продажи без х/у по дисконтным кассовым чекам.
		/// </summary>
		[XmlProperty("STATE_ON")]
		public bool StateOn { get; set; }

		/// <summary>
		/// Количество дней, в течении которого, чек в списке разрешообразующих документов, считается подходящим для продажи без х/у.
		/// </summary>
		[XmlProperty("NUMBER_DAYS")]
		public int NumberDays { get; set; }
	}
}
