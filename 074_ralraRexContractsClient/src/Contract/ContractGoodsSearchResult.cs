namespace ralraRex.Contracts.Client.Contract
{
    /// <summary>
    /// Результат поиска товара строки документа среди товаров договора.
    /// </summary>
    public enum ContractGoodsSearchResult
    {
        /// <summary>
        /// Договор не выбран
        /// </summary>
        NoContract,
        /// <summary>
        /// В договоре нет товаров
        /// </summary>
        NoGoods,
        /// <summary>
        /// Товара нет в договоре
        /// </summary>
        AbsentGoods,
        /// <summary>
        /// Строка привязана к товару договора
        /// </summary>
        PresentGoods,
        /// <summary>
        /// Строка привязана не к тому товару договора
        /// </summary>
        InvalidBind,
        /// <summary>
        /// Товар найден без учета МНН
        /// </summary>
        FoundWithoutMnn,

        Found = PresentGoods,
        NotFound = AbsentGoods,
    }
}
