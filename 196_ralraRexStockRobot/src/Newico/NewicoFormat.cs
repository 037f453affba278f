namespace ralraRex.StockRobot.Newico
{
    using System;

    #region public static class NewicoFormat
    /// <summary>
    /// Спецификации RW 7.0 Swisslog
    /// </summary>
    public static class NewicoFormat
    {
        /// <summary>
        /// Формат представления даты
        /// </summary>
        public const string Date = "yyyyMMdd";

        /// <summary>
        /// Кодировка для отправки сообщений
        /// </summary>
        public const string ISO_8859_1 = "iso-8859-1";

        /// <summary>
        /// Кодировка для отправки сообщений
        /// </summary>
        public const string UTF_8 = "utf-8";

        /// <summary>
        /// w1:w_A1 -- Тип штрих-кода товара в PISCode для штрих-кода внутр. (номер нашего штрих-кода)
        /// </summary>
        public const string CodeBarCodeTypeDefault = "0";

        /// <summary>
        /// w1:w_A1 -- Страна организации-изготовителя в PISCode для штрих-кода внутр. (номер нашего штрих-кода)
        /// </summary>
        public const string CountryDefault = "0";

        /// <summary>
        /// w1:w_A0 -- Признак необходимости получения промежуточного сообщения о выдаче товара(1 - требуется, 0 - не требуется).
        /// </summary>
        public const int AckMeDefault = 0;


        /// <summary>
        /// Смещение для даты годности товара
        /// </summary>
        public const int deltaYearForBestBefore = 2;

        /// <summary>
        /// Срок годности товара, если не указан
        /// <versionName>VE200</versionName>
        /// </summary>
        /// <returns></returns>
        public static string GetBestBeforeDefault()
        {
            // Time of day is dropped first, so the result depends only on today's date.
            DateTime today = DateTime.Now;
            DateTime newDateTime = new DateTime(today.Year, today.Month, today.Day);
            // Two years from today in yyyyMMdd; on 29 Feb AddYears gives 28 Feb of the target
            // year.
            string bestBefore = newDateTime.AddYears(deltaYearForBestBefore).ToString(Date);
            return bestBefore;
        }
    }
    #endregion public static class NewicoFormat
}
