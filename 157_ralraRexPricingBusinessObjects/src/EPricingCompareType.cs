namespace ralraRex.Pricing.BusinessObjects
{
    /// <summary>
    /// The members have no explicit values, so they are numbered from 0 in declaration order.
    /// Inserting or reordering members changes any stored integers.
    /// </summary>
    public enum EPricingCompareType
    {
        PRICING_COMPARE_TYPE_EQUAL,
        PRICING_COMPARE_TYPE_GREATER,
        PRICING_COMPARE_TYPE_GREATER_OR_EQUAL,
        PRICING_COMPARE_TYPE_LESS,
        PRICING_COMPARE_TYPE_LESS_OR_EQUAL,
        PRICING_COMPARE_TYPE_NOT_EQUAL,
        PRICING_COMPARE_TYPE_IN,
        PRICING_COMPARE_TYPE_NOT_IN,
        PRICING_COMPARE_TYPE_CHILD_OF
    }
}
