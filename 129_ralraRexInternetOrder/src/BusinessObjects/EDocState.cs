namespace ralraRex.InternetOrder.BusinessObjects
{
	/// <summary>
	/// States are kept by their integer code, so new states go at the end and existing codes stay
	/// put.
	/// </summary>
	public enum EDocState
	{
		NEW = 0,
		NEW_AUTOLOCKED = 1,
		SAVE = 2,
		PROC = 3,
		DONE = 4,
		CANCEL = 5,
		DELETE = 6,
		WAIT = 7,
		WAIT_HUB = 8,
		SENT = 9,
		SENT_2_APT = 10,
		PRINTED = 11,
		RETURN = 12,
        INV_OUT_SAVE = 13,
        INV_OUT_PROC = 14,
        // Заказы сайта: создан, готов к выдаче, получен (счётчик заказов на экране продаж кассы).
        Created = 15,
        ReadyForIssue = 16,
        Getted = 17,

		// Синоним (ToString дает SENT: синоним объявлен после основного имени).
		Sent = SENT
	}
}
