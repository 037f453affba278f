using ralraRex.Discount2.BusinessObjects;
using System;
using System.Collections.Generic;

namespace ralraRex.Cheque.Server.Interfaces
{
    /// <summary>
    /// Интерфейс для менеджера сохранения данных о чеке
    /// </summary>
    public interface IChequeDataManager
    {
        /// <summary>
        /// Добавить или обновить чек в базе данных.
        /// </summary>
        /// <param name="cheque">Чек</param>
        /// <param name="items">Позиции</param>
        /// <param name="chequePaymentItems">Оплаты</param>
        /// <param name="discountItems">Скидки</param>
        void AddOrUpdate(
            CHEQUE2 cheque,
            List<CHEQUE2_ITEM> items,
            List<ralraRex.Cheque.BusinessObjects.CHEQUE_PAYMENT> chequePaymentItems,
            List<DISCOUNT2_MAKE_ITEM> discountItems);

        /// <summary>
        /// Обработать чек
        /// </summary>
        /// <param name="id">Id чека</param>
        void ProcessCheque(Guid id);
    }
}
