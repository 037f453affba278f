namespace ralraRex.Request.Client
{
    /// <summary>
    /// Поля в документе заявки
    /// </summary>
    public enum RequestDocItemField
    {
        /// <summary>
        /// Identifies a document line field by name rather than by value.
        /// </summary>
        Goods,
        Quantity,

        // Синонимы, которыми поля называют строки документов.
        GoodsName = Goods,
        Name = Goods,
        Qty = Quantity
    }
}
