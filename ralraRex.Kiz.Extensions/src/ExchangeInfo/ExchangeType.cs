namespace ralraRex.Kiz.Extensions.ExchangeInfo
{
    /// <summary>
    /// Виды обращений в статистике обмена (<see cref="IExchangeInfoUnit.OpType"/>).
    /// </summary>
    public static class ExchangeType
    {
        /// <summary>Отправка документа.</summary>
        public const int sendDocument = 1;

        /// <summary>Загрузка квитанции.</summary>
        public const int downloadTicket = 2;

        /// <summary>Сведения о документах запроса.</summary>
        public const int getRequestDocumentInfo = 3;
    }
}
