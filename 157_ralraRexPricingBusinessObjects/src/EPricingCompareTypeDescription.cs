/*
 * Wraps one EPricingCompareType with a Russian display label and a stable text code, and offers
 * static mappings between enum values, those codes and operator strings. The constructor chooses
 * the label and ToString returns it, so formatting the object shows the label. Equality and
 * hashing use only the wrapped enum value. TryParse reads codes back through ToCode, so the two
 * must stay in step, while ToOpCode produces operator text such as "=" or "not in". Unknown enum
 * values throw in the constructor and in ToOpCode but not in ToCode.
 */
using System;

namespace ralraRex.Pricing.BusinessObjects
{
    public class EPricingCompareTypeDescription
    {
        /// <summary>
        /// The switch runs before Type and Code are set, so an unlisted value throws
        /// ArgumentOutOfRangeException before any property is assigned.
        /// </summary>
        public EPricingCompareTypeDescription(EPricingCompareType type)
        {
            switch (type)
            {
                case EPricingCompareType.PRICING_COMPARE_TYPE_EQUAL:
                    Description = "Равно";
                    break;
                case EPricingCompareType.PRICING_COMPARE_TYPE_GREATER:
                    Description = "Больше";
                    break;
                case EPricingCompareType.PRICING_COMPARE_TYPE_GREATER_OR_EQUAL:
                    Description = "Больше или равно";
                    break;
                case EPricingCompareType.PRICING_COMPARE_TYPE_LESS:
                    Description = "Меньше";
                    break;
                case EPricingCompareType.PRICING_COMPARE_TYPE_LESS_OR_EQUAL:
                    Description = "Меньше или равно";
                    break;
                case EPricingCompareType.PRICING_COMPARE_TYPE_NOT_EQUAL:
                    Description = "Не равно";
                    break;
                case EPricingCompareType.PRICING_COMPARE_TYPE_IN:
                    Description = "В списке";
                    break;
                case EPricingCompareType.PRICING_COMPARE_TYPE_NOT_IN:
                    Description = "Не в списке";
                    break;
                case EPricingCompareType.PRICING_COMPARE_TYPE_CHILD_OF:
                    Description = "В иерархии";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("type");
            }
            Type = type;
            Code = ToCode(type);
        }

        public EPricingCompareType Type { get; private set; }
        public string Description { get; private set; }
        public string Code { get; private set; }

        /// <summary>
        /// Fallback used by TryParse on failure and by PRICING_CONDITION.CompareType when its
        /// stored code cannot be read.
        /// </summary>
        public static EPricingCompareType Default { get { return EPricingCompareType.PRICING_COMPARE_TYPE_EQUAL; } }

        /// <summary>
        /// Walks every enum value and compares its ToCode text with value, ignoring case, so
        /// "pricing_compare_type_less" yields PRICING_COMPARE_TYPE_LESS. Null, empty or unmatched
        /// input returns false with compareType left at Default (EQUAL).
        /// </summary>
        public static bool TryParse(string value, out EPricingCompareType compareType)
        {
            compareType = Default;
            if (string.IsNullOrEmpty(value))
                return false;
            foreach (var item in Enum.GetValues(typeof(EPricingCompareType)))
            {
                if (string.Equals(ToCode((EPricingCompareType) item), value, StringComparison.InvariantCultureIgnoreCase))
                {
                    compareType = (EPricingCompareType) item;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Codes are the PRICING_COMPARE_TYPE_* names, so renaming one breaks stored COMPARE_TYPE
        /// values. They are written out because a value's synonyms (EQUAL, In, Contains...) make
        /// its ToString ambiguous.
        /// </summary>
        public static string ToCode(EPricingCompareType value)
        {
            // Values outside the nine listed cases fall through to the enum's own name instead of
            // throwing.
            switch (value)
            {
                case EPricingCompareType.PRICING_COMPARE_TYPE_EQUAL: return "PRICING_COMPARE_TYPE_EQUAL";
                case EPricingCompareType.PRICING_COMPARE_TYPE_GREATER: return "PRICING_COMPARE_TYPE_GREATER";
                case EPricingCompareType.PRICING_COMPARE_TYPE_GREATER_OR_EQUAL: return "PRICING_COMPARE_TYPE_GREATER_OR_EQUAL";
                case EPricingCompareType.PRICING_COMPARE_TYPE_LESS: return "PRICING_COMPARE_TYPE_LESS";
                case EPricingCompareType.PRICING_COMPARE_TYPE_LESS_OR_EQUAL: return "PRICING_COMPARE_TYPE_LESS_OR_EQUAL";
                case EPricingCompareType.PRICING_COMPARE_TYPE_NOT_EQUAL: return "PRICING_COMPARE_TYPE_NOT_EQUAL";
                case EPricingCompareType.PRICING_COMPARE_TYPE_IN: return "PRICING_COMPARE_TYPE_IN";
                case EPricingCompareType.PRICING_COMPARE_TYPE_NOT_IN: return "PRICING_COMPARE_TYPE_NOT_IN";
                case EPricingCompareType.PRICING_COMPARE_TYPE_CHILD_OF: return "PRICING_COMPARE_TYPE_CHILD_OF";
                default: return value.ToString();
            }
        }

        /// <summary>
        /// Maps each of the nine types to its operator text, for example GREATER_OR_EQUAL to
        /// "&gt;=" and NOT_EQUAL to "&lt;&gt;". Any other value throws ArgumentOutOfRangeException
        /// rather than falling back.
        /// </summary>
        public static string ToOpCode(EPricingCompareType type)
        {
            switch (type)
            {
                case EPricingCompareType.PRICING_COMPARE_TYPE_EQUAL:
                    return "=";
                case EPricingCompareType.PRICING_COMPARE_TYPE_GREATER:
                    return ">";
                case EPricingCompareType.PRICING_COMPARE_TYPE_GREATER_OR_EQUAL:
                    return ">=";
                case EPricingCompareType.PRICING_COMPARE_TYPE_LESS:
                    return "<";
                case EPricingCompareType.PRICING_COMPARE_TYPE_LESS_OR_EQUAL:
                    return "<=";
                case EPricingCompareType.PRICING_COMPARE_TYPE_NOT_EQUAL:
                    return "<>";
                case EPricingCompareType.PRICING_COMPARE_TYPE_IN:
                    return "in";
                case EPricingCompareType.PRICING_COMPARE_TYPE_NOT_IN:
                    return "not in";
                case EPricingCompareType.PRICING_COMPARE_TYPE_CHILD_OF:
                    return "child of";
                default: throw new ArgumentOutOfRangeException("type");
            }
        }

        /// <summary>
        /// Returns the Russian label, so formatting a description of GREATER yields "Больше".
        /// </summary>
        public override string ToString()
        {
            return Description;
        }

        #region Equality members

        #region Overrides of Object

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((EPricingCompareTypeDescription) obj);
        }

        #endregion

        /// <summary>
        /// Two descriptions are equal when they wrap the same enum value. Description and Code both
        /// follow from Type, so comparing them would add nothing.
        /// </summary>
        protected bool Equals(EPricingCompareTypeDescription other)
        {
            return Type == other.Type;
        }

        public override int GetHashCode()
        {
            // Uses the enum's underlying integer, consistent with Equals comparing Type alone.
            return (int)Type;
        }

        #endregion
    }
}
