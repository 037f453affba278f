namespace ralraRex.Contracts.Client.GosContract.Client
{
    /// <summary>
    /// Итог привязки строки документа к товару госконтракта.
    /// </summary>
    public enum GosContractBindState
    {
        None,
        Default,
        /// <summary>
        /// Строка привязана (или госконтракт не выбран)
        /// </summary>
        Bind,
        /// <summary>
        /// Подходящий товар не найден
        /// </summary>
        NotFound,
        /// <summary>
        /// Пользователь отказался от выбора
        /// </summary>
        Cancel,
        Error,
        /// <summary>
        /// Цену строки нужно пересчитать в цену госконтракта
        /// </summary>
        NeedConvertPrice,
    }
}
