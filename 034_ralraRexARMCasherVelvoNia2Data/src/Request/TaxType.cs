namespace ralraRex.ARMCasher.VelvoNia._2.Data.Request
{
    /// <summary>
    /// Тип налогообложения в соответствии с кассовой книгой.
    /// </summary>
    public enum TaxType
    {
        /// <summary>
        /// Codes 1 to 6 are sent as the tax type number. The 118 and 110 variants work out the tax
        /// from an amount that already includes it.
        /// </summary>
        NDS18 = 1, // НДС 18%,
        NDS10 = 2, // НДС 10%,
        NDS18_118 = 3, // НДС чека с рассчитанной суммой 118/18%,
        NDS10_110 = 4, // НДС чека с рассчитанной суммой 110/10%,
        NDS0 = 5, // НДС 0%,
        NDSNO = 6 // НДС не облагается
    }
}
