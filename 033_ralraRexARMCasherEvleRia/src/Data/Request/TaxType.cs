namespace ralraRex.ARMCasher.EvleRia.Data.Request
{
    /// <summary>
    /// Ставка НДС (номер налога для ККТ).
    /// </summary>
    public enum TaxType
    {
        NDS18 = 1, // НДС 18%
        NDS10 = 2, // НДС 10%
        NDSNO = 6 // НДС не облагается
    }
}
