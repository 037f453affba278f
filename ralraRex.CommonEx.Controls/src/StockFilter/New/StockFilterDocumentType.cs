namespace ralraRex.CommonEx.StockFilter.New
{
    /// <summary>
    /// Документ, для которого подбираются партии из остатков: от него зависят правила отбора
    /// (какие склады, учитывать ли его собственный резерв).
    /// </summary>
    public enum StockFilterDocumentType
    {
        None = 0,
        InvoiceOut,
        Movement,
        InterfirmMoving,
        InternetOrder,
        Production,
        Disassembling,
        INVENTORY_VED,
        RETURN_TO_CONTRACTOR,
        ACT_RETURN_TO_CIRCULATION,
        RevaluationAct2,
        OrdersItemReservedLots,
        ByStockInventRestore
    }
}
