namespace ralraRex.InternetOrder.BusinessLogic
{
    /// <summary>
    /// API
    /// </summary>
    public class ApiAddress
    {
        /// <summary>
        /// Оплата
        /// </summary>
        public string Payment { get; set; }

        /// <summary>
        /// Отмена
        /// </summary>
        public string Cancel { get; set; }

        /// <summary>
        /// Возврат
        /// </summary>
        public string Refund { get; set; }
    }
}
