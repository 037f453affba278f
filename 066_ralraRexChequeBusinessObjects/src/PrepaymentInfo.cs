using System;

namespace ralraRex.Cheque.BusinessObjects
{
    /// <summary>
    /// Содержит информацию о предоплате
    /// </summary>
    public class PrepaymentInfo
    {
        /// <summary>
        /// Идентификатор лота, на основе которого была создана запись в информации о предоплате
        /// </summary>
        public Guid? IdLotGlobal { get; set; }

        /// <summary>
        /// Идентификатор записи в CHEQUE_ITEM, по которой была найдена предоплата
        /// </summary>
        public Guid IdChequeItemSourceGlobal { get; set; }

        /// <summary>
        /// Ставка НДС
        /// </summary>
        public int VatSal { get; set; }

        /// <summary>
        /// Изначальная сумма предоплаты
        /// </summary>
        public decimal MaxSumm { get; set; }

        /// <summary>
        /// Сумма зарезервированная в памяти
        /// </summary>
        private decimal ReservedSum { get; set; }

        /// <summary>
        /// Сумма которую можно рассчитать по предоплате
        /// </summary>
        public decimal ActualSum { get { return this.MaxSumm - this.ReservedSum; } }

        /// <summary>
        /// Добавляет часть суммы предоплаты в зарезервированную
        /// </summary>
        /// <param name="summ">Сумма предоплаты</param>
        public void AddReserv(decimal summ)
        {
            // The amount is not checked against MaxSumm, so reserving more than ActualSum makes
            // ActualSum negative. Example: MaxSumm 1000, reserves of 300 and 200 leave ActualSum
            // at 500.
            this.ReservedSum += summ;
        }

        /// <summary>
        /// Очищает информацию о зарезервированной в памяти предоплаты
        /// </summary>
        public void ClearReserv()
        {
            // The reservation lives only in this private field; clearing it returns ActualSum to
            // MaxSumm.
            this.ReservedSum = 0;
        }
    }
}
