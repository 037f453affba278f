namespace ralraRex.InternalBarcoding
{
    /// <summary>
    /// Тип принтера
    /// </summary>
    public enum PrinterType
    {
        /// <summary>
        /// Обычный принтер
        /// </summary>
        CommonPrinter,

        /// <summary>
        /// Термопринтер
        /// </summary>
        ThermoPrinter
    }
}
