namespace ralraRex.InternalBarcoding
{
    /// <summary>
    /// Тип штрих кода
    /// </summary>
    public enum BarcodeType
    {
        /// <summary>
        /// EAN 8 8-разрядный код
        /// </summary>
        EAN8 = 8,

        /// <summary>
        /// EAN 13 13-разрядный код
        /// </summary>
        EAN13 = 13
    }
}
