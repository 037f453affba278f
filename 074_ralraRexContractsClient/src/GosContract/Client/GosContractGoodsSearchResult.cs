namespace ralraRex.Contracts.Client.GosContract.Client
{
    /// <summary>
    /// Результат поиска товара строки документа среди товаров госконтракта.
    /// </summary>
    public enum GosContractGoodsSearchResult
    {
        /// <summary>
        /// Строка не привязана
        /// </summary>
        Unbind,
        /// <summary>
        /// Строка привязана к товару госконтракта
        /// </summary>
        Bind,
        /// <summary>
        /// Привязка неверна: товара нет в госконтракте или он не совпадает со строкой
        /// </summary>
        Invalid,
    }
}
