namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Kind of value a barcode field holds.
    /// </summary>
    public enum BarcodeFieldType
    {
        Number,
        String
    }

    /// <summary>
    /// Тип вводимых данных
    /// </summary>
    public enum BarcodeType
    {
        // продукт  
        GoodsBarcode,

        //карта
        CardBarcode
    }

    /// <summary>
    /// Формат кода
    /// </summary>
    public enum DecoderFormat
    {
        /// <summary>
        /// Code format variants.
        /// </summary>
        Evvavo1,
        Format6,
        Format4,
        Format8
    }
}
