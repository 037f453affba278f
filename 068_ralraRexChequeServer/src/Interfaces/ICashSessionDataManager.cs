using ralraRex.Cheque.BusinessObjects;
using System;

namespace ralraRex.Cheque.Server.Interfaces
{
    /// <summary>
    /// Интерфейс для менеджера сохранения данных кассовой смены
    /// </summary>
    public interface ICashSessionDataManager
    {
        /// <summary>
        /// Получить кассовую смену по Id
        /// </summary>
        /// <param name="id">Id кассовой смены</param>
        CASH_SESSION GetById(Guid id);

        /// <summary>
        /// Добавить или обновить кассовую смену
        /// </summary>
        /// <param name="cashSession">Кассовая смена</param>
        void AddOrUpdate(CASH_SESSION cashSession);

        /// <summary>
        /// Обновить мнемокод кассовой смены
        /// </summary>
        /// <param name="cashSession">Кассовая смена</param>
        /// <param name="sessionNumber">Мнемокод</param>
        void UpdateMnemocode(CASH_SESSION cashSession, string sessionNumber);

        /// <summary>
        /// Обновить данные ККМ
        /// </summary>
        /// <param name="idCashSessionGlobal">Id кассовой смены</param>
        /// <param name="kkmData">Данные ккм</param>
        void UpdateKkmData(Guid idCashSessionGlobal, KkmData kkmData);

        /// <summary>
        /// Закрыть смену
        /// </summary>
        /// <param name="id">Id смены</param>
        /// <param name="closeUserId">Id пользователя, закрывшего смену</param>
        /// <param name="closeDate">Дата закрытия</param>
        void CloseCashSession(Guid id, Guid? closeUserId, DateTime? closeDate);
    }
}
