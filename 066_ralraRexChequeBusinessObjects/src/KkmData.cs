namespace ralraRex.Cheque.BusinessObjects
{
    /// <summary>
    /// Содержит сводные данные по продажам и возвратам на кассовом аппарате в разрезе методов оплаты и зет-отчетам
    /// </summary>
    public class KkmData
    {
        /// <summary>
        /// Номер смены отчета
        /// </summary>
        public int ZNumber { get; set; }
        /// <summary>
        /// Сумма продаж
        /// </summary>
        public decimal KkmSalesSum { get; set; }
        /// <summary>
        /// Сумма возвратов
        /// </summary>
        public decimal KkmReturnsSum { get; set; }
        /// <summary>
        /// Количество продаж
        /// </summary>
        public int KkmSalesCount { get; set; }
        /// <summary>
        /// Количество возвратов
        /// </summary>
        public int KkmReturnsCount { get; set; }
        /// <summary>
        /// Сумма внесения наличных
        /// </summary>
        public decimal KkmCashInSum { get; set; }
        /// <summary>
        /// Сумма изъятия наличных
        /// </summary>
        public decimal KkmCashOutSum { get; set; }
        /// <summary>
        /// Сумма продаж по наличным
        /// </summary>
        public decimal KkmSalesSumCash { get; set; }
        /// <summary>
        /// Сумма продаж по безналу
        /// </summary>
        public decimal KkmSalesSumCard { get; set; }
        /// <summary>
        /// Сумма возвратов по наличным
        /// </summary>
        public decimal KkmReturnsSumCash { get; set; }
        /// <summary>
        /// Сумма возвратов по безналу
        /// </summary>
        public decimal KkmReturnsSumCard { get; set; }
    }
}
