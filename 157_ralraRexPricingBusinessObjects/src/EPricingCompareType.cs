/*
 * Defines the comparison operators for pricing conditions. The nine primary members are numbered 0
 * to 8 in declaration order. The aliases that follow reuse those numbers, so callers can spell the
 * same operator several ways.
 */
namespace ralraRex.Pricing.BusinessObjects
{
    public enum EPricingCompareType
    {
        /// <summary>
        /// Values are implicit, so inserting or reordering a primary member shifts every later
        /// number and every alias bound to it.
        /// </summary>
        PRICING_COMPARE_TYPE_EQUAL,
        PRICING_COMPARE_TYPE_GREATER,
        PRICING_COMPARE_TYPE_GREATER_OR_EQUAL,
        PRICING_COMPARE_TYPE_LESS,
        PRICING_COMPARE_TYPE_LESS_OR_EQUAL,
        PRICING_COMPARE_TYPE_NOT_EQUAL,
        PRICING_COMPARE_TYPE_IN,
        PRICING_COMPARE_TYPE_NOT_IN,
        PRICING_COMPARE_TYPE_CHILD_OF,

        // The other names the callers give the same operators (synonyms, same values).
        EQUAL = PRICING_COMPARE_TYPE_EQUAL,
        /// <summary>
        /// Aliases share values, so Enum.ToString and Enum.GetName may return any of the names for
        /// a value; compare by value, not by name.
        /// </summary>
        GREAT = PRICING_COMPARE_TYPE_GREATER,
        GREATEQUAL = PRICING_COMPARE_TYPE_GREATER_OR_EQUAL,
        LESS = PRICING_COMPARE_TYPE_LESS,
        LESSEQUAL = PRICING_COMPARE_TYPE_LESS_OR_EQUAL,
        NOTEQUAL = PRICING_COMPARE_TYPE_NOT_EQUAL,
        IN = PRICING_COMPARE_TYPE_IN,
        /// <summary>"В иерархии" (child of), which the pricing calculator does not evaluate.</summary>
        LIKE = PRICING_COMPARE_TYPE_CHILD_OF,
        GreaterOrEqualThan = PRICING_COMPARE_TYPE_GREATER_OR_EQUAL,
        LesserOrEqualThan = PRICING_COMPARE_TYPE_LESS_OR_EQUAL,
        In = PRICING_COMPARE_TYPE_IN,
        NotIn = PRICING_COMPARE_TYPE_NOT_IN,
        EqualsAny = PRICING_COMPARE_TYPE_IN,
        NoEqualsAny = PRICING_COMPARE_TYPE_NOT_IN,
        Contains = PRICING_COMPARE_TYPE_IN,
        NotContains = PRICING_COMPARE_TYPE_NOT_IN,
        Inclusion = PRICING_COMPARE_TYPE_CHILD_OF
    }
}
