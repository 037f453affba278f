namespace ralraRex.Contracts.Client
{
    /// <summary>
    /// Поле строки документа, при изменении которого строка проверяется по договору
    /// (см. ContractsDocItemAttribute). Синонимы дают то же поле под именами, которыми его
    /// помечают документы.
    /// </summary>
    public enum ContractsDocItemField
    {
        Goods,
        Quantity,
        Price,

        GoodsName = Goods,
        GOODS_NAME = Goods,
        GoodName = Goods,
        Name = Goods,
        NAME = Goods,
        QUANTITY = Quantity,
        QTY = Quantity,
        GoodQuantity = Quantity,
        PRICE = Price,
        GoodPrice = Price,
        NDSPrice = Price,
        RETAIL_PRICE_VAT = Price,
    }
}
