/*
 * Wraps one rounding method with a fixed Russian label and a string code, and converts between
 * codes and enum values. ToCode maps a method to its code, and TryParse scans every enum value
 * through ToCode to find a match. Equality and hashing follow the wrapped method alone.
 */
using System;

namespace ralraRex.Pricing.BusinessObjects
{
    public class ERoundMethodDescription
    {
        private readonly ERoundMethod _method;
        private readonly string _description;

        public ERoundMethod Method { get { return _method; } }

        public string Description { get { return _description; } }

        public string Code { get { return ToCode(_method); } }
        /// <summary>
        /// Only the three primary values are accepted, and aliases such as Up pass because they
        /// share those values. Any other integer cast to ERoundMethod throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public ERoundMethodDescription(ERoundMethod method)
        {
            this._method = method;
            switch (method)
            {
                case ERoundMethod.PRICING_ROUND_TYPE_UP:
                    _description = "Округление вверх";
                    break;
                case ERoundMethod.PRICING_ROUND_TYPE_MATH:
                    _description = "Математическое округление";
                    break;
                case ERoundMethod.PRICING_ROUND_TYPE_DOWN:
                    _description = "Округление вниз";
                    break;

                default:
                    throw new ArgumentOutOfRangeException("method");
            }
        }
        public override string ToString()
        {
            return _description;
        }

        public override int GetHashCode()
        {
            return _method.GetHashCode();
        }

        /// <summary>
        /// Two wrappers are equal when they hold the same method; for any other object the base
        /// comparison decides.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as ERoundMethodDescription;
            if (other != null)
                return other._method == _method;
            return base.Equals(obj);
        }

        /// <summary>
        /// Matching is exact and case-sensitive, and the first value whose code matches wins;
        /// aliases repeat values, so the duplicates are harmless. On failure, including null input,
        /// the out value stays Default: TryParse("up") returns false with MATH.
        /// </summary>
        public static bool TryParse(string value, out ERoundMethod roundMethod)
        {
            roundMethod = Default;
            var values = Enum.GetValues(typeof(ERoundMethod));
            foreach (ERoundMethod v in values)
            {
                if (ToCode(v) == value)
                {
                    roundMethod = v;
                    return true;
                }
            }
            return false;
        }

        public static ERoundMethod Default { get { return ERoundMethod.PRICING_ROUND_TYPE_MATH; } }

        /// <summary>
        /// Any value other than up and down, including undefined integers, yields the math code.
        /// </summary>
        public static string ToCode(ERoundMethod value)
        {
            switch (value)
            {
                case ERoundMethod.PRICING_ROUND_TYPE_UP: return "PRICING_ROUND_TYPE_UP";
                case ERoundMethod.PRICING_ROUND_TYPE_DOWN: return "PRICING_ROUND_TYPE_DOWN";
                default: return "PRICING_ROUND_TYPE_MATH";
            }
        }
    }
}
