namespace ralraRex.Contracts.Client.GosContract.Client
{
    /// <summary>
    /// Какую проверку по госконтракту вызывает поле строки документа
    /// (см. GosContractDocItemPropertyAttribute). Синонимы дают ту же проверку под именами,
    /// которыми поле помечают документы.
    /// </summary>
    public enum GosContractDocItemPropertyKind
    {
        Goods,
        Qty,
        Price,

        GoodsName = Goods,
        Name = Goods,
        NAME = Goods,
        Quantity = Qty,
        QTY = Qty,
        PRICE = Price,
    }
}
