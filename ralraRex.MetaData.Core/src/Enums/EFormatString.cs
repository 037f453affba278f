namespace ralraRex.MetaData.Core.Enums
{
    /// <summary>
    /// Формат числа в полях ввода и ячейках (см. FormatString2).
    /// </summary>
    public enum EFormatString
    {
        /// <summary>Целое: 12.</summary>
        Integer = 0,

        /// <summary>Два знака после запятой: 12,50.</summary>
        Money = 1,

        /// <summary>До трёх знаков после запятой: 12,125.</summary>
        Quantity = 2
    }
}
