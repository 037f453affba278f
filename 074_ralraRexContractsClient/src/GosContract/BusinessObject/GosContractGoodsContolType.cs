namespace ralraRex.Contracts.Client.GosContract.BusinessObject
{
    /// <summary>
    /// По какому признаку строка документа сверяется с товаром госконтракта.
    /// </summary>
    public enum GosContractGoodsContolType
    {
        /// <summary>
        /// Лекарственное средство (товар)
        /// </summary>
        LS,
        /// <summary>
        /// Торговое наименование
        /// </summary>
        TN,
        /// <summary>
        /// МНН и дозировка
        /// </summary>
        MNN,
    }
}
