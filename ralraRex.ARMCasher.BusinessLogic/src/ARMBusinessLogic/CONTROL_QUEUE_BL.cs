using System;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Электронная очередь: число покупателей в очереди к кассе, которое кассир отмечает (таблица
    /// CONTROL_QUEUE локальной БД).
    /// </summary>
    public class CONTROL_QUEUE_BL
    {
        private const string InsertSql =
            "INSERT INTO CONTROL_QUEUE (ID_CONTROL_QUEUE_GLOBAL, ID_CASH_REGISTER, DATE, QUANTITY) VALUES (@id, @idCashRegister, @date, @quantity)";

        /// <summary>Отмечает, что в очереди к кассе idCashRegister сейчас quantity покупателей.</summary>
        public void Save(long idCashRegister, int quantity)
        {
            if (quantity < 0)
                throw new ArgumentOutOfRangeException("quantity", "Число покупателей в очереди не может быть отрицательным");
            LocalDb.Execute(InsertSql, new { id = Guid.NewGuid(), idCashRegister, date = DateTime.Now, quantity });
        }
    }
}
