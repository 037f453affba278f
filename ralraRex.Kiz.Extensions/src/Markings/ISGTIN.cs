namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// SGTIN (GTIN + серийный номер) и код проверки из электронной накладной.
    /// </summary>
    public interface ISGTIN
    {
        string SGTIN_IDENTIFIER { get; set; }

        string SGTIN_CRC_IDENTIFIER { get; set; }
    }
}
