namespace ralraRex.Dictionary.Client.Controls
{
    /// <summary>
    /// Which lookup path found the goods item; Empty and KIZ_ERR are part of the same set.
    /// </summary>
    public enum GoodsFoundSource
    {
        EXTERNAL_BARCODE,
        INTERNAL_BARCODE,
        STU_CODE,
        KIZ,
        Empty,
        KIZ_ERR,
        // Found by the barcode of a weighed item (the act of return to supplier, 009, does not add such a barcode twice).
        WeightBarcode,

        // Synonyms, as the search panel names them: found by the goods (external) barcode, source not known.
        GOODS = EXTERNAL_BARCODE,
        UNKNOWN = Empty,
        // Отсканированный код маркировки (только с ним поиск отдаёт партию с КИЗ): так его называет перемещение между юр. лицами (127).
        Barcode = KIZ,

        // Синонимы заказа и расходной накладной: короткий (внешний) штрихкод, глобальный и внутренний штрихкод, двумерный код маркировки.
        ShortBarcode = EXTERNAL_BARCODE,
        Glob = EXTERNAL_BARCODE,
        Local = INTERNAL_BARCODE,
        BigBarcode = KIZ
    }
}
