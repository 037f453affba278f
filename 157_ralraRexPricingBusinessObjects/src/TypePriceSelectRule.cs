namespace ralraRex.Pricing.BusinessObjects
{
    public enum TypePriceSelectRule
    {
        /// <summary>
        /// Numbering starts at 1, so a stored 0 matches no member.
        /// </summary>
        UseMin = 1,

        UseMax = 2,

        // The other names the callers give the same rules.
        Min = UseMin,
        Max = UseMax,
        FromMax = UseMax
    }

}
