namespace ralraRex.Help.BusinessObjects
{
    /// <summary>
    /// Описывает код ошибок операции с обслуживанием
    /// </summary>
    public enum HelpError : int
    {
        /// <summary>
        /// Значение кода ошибки - операция выполнена успешно
        /// </summary>
        OK = 0,
        /// <summary>
        /// Значение кода ошибки - сервер недоступен
        /// </summary>
        NO_SERVER,
        /// <summary>
        /// Значение кода ошибки - нет интернета
        /// </summary>
        NO_INTERNET,
        /// <summary>
        /// Значение кода ошибки - НЕИЗВЕСТНО
        /// </summary>
        UNKNOWN = 255
    }
}
