using System;
using System.Xml.Serialization;

using ralraRex.MetaData;

namespace ralraRex.Hosts
{
	/// <summary>
	/// Incoming statuses start with Unknown, so a default value is not mistaken for New.
	/// </summary>
	public enum TorviLorIncomingStatus
	{
		Unknown, 
		New,
		Reject,
		// The store's order states as the online-store exchange (084) reads them.
		NotReservedNotPacked,
		Reserved,
		NotReservedAndPacked
	}
	public enum TorviLorOutgoingStatus
	{
		New,
		Proc,
		Sold,
		Error,
		// The pharmacy's answers the online-store exchange (084) sends.
		NotReservedNotPacked,
		Reserved,
		Issued,
		ReservError
	}
	/// <summary>
	/// Members have no explicit values, so inserting one mid-list changes the stored numbers of
	/// every later member.
	/// </summary>
	[Serializable]
	public enum LgotaRecipeStatusCode
	{
        /// <summary>
        /// Неизвестная ошибка
        /// </summary>
        [EnumDescription("Неизвестная ошибка")]
		E_UNKNOWN,

        /// <summary>
        /// Недостаточно товара
        /// </summary>
        [EnumDescription("Недостаточно товара")]
		E_NOTENOUGHQTY,
		
        /// <summary>
        /// Рецепт не найден
        /// </summary>
        [EnumDescription("Рецепт не найден")]
		E_NORECIPE,
		
        /// <summary>
        /// Рецепт не забронирован
        /// </summary>
        [EnumDescription("Рецепт не забронирован")]
		NORESERVE,
		
        /// <summary>
        /// Рецепт уже отпущен
        /// </summary>
        [EnumDescription("Рецепт уже отпущен")]
		E_SOLD,
		
        /// <summary>
        /// Рецепт успешно забронирован
        /// </summary>
        [EnumDescription("Рецепт успешно забронирован")]
		RESERVE,
		
        /// <summary>
        /// Рецепт отпущен
        /// </summary>
        [EnumDescription("Рецепт отпущен")]
		SOLD,

        /// <summary>
        /// Рецепт просрочен
        /// </summary>
        [EnumDescription("Рецепт просрочен")]
		E_EXPIRED,

        /// <summary>
        /// По рецепту был выбит кассовый чек
        /// </summary>
        [EnumDescription("По рецепту был выбит кассовый чек")]
		PRINTED,

        /// <summary>
        /// Ошибка АРМ (update server, 204)
        /// </summary>
		ArmError,

        /// <summary>
        /// Рецепт загружен (download manager, 084)
        /// </summary>
        [EnumDescription("Рецепт загружен")]
		LOADED,

        /// <summary>
        /// Рецепт недействителен (download manager, 084)
        /// </summary>
        [EnumDescription("Рецепт недействителен")]
		INVALID,

        /// <summary>
        /// Сервис недоступен (download manager, 084)
        /// </summary>
        [EnumDescription("Сервис недоступен")]
		NullReference,

        /// <summary>
        /// Статус не задан (АРМ кассира, 044)
        /// </summary>
		None,

        /// <summary>
        /// Рецепт отложен (АРМ кассира, 044)
        /// </summary>
		DepositOk,

        /// <summary>
        /// Рецепт забронирован (АРМ кассира, 044)
        /// </summary>
		ReserveOk,

        /// <summary>
        /// Чек не привязан к рецепту (АРМ кассира, 044)
        /// </summary>
		ChequeNotLinkedToRecipe,

        /// <summary>
        /// Рецепт забронирован (download manager, 084)
        /// </summary>
        [EnumDescription("Рецепт забронирован")]
		RESERVED,

        /// <summary>
        /// Рецепт не найден в сервисе (download manager, 084)
        /// </summary>
        [EnumDescription("Рецепт не найден")]
		NOT_FOUND
	}
}
