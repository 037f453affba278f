/*
 * Wraps one rounding precision with a fixed Russian label and a code string, and converts between
 * codes and enum values. The codes differ from the member names: PRICING_ROUND_PRECISION_TO005
 * maps to PRICING_ROUND_PRECISION_TO_.05. TryParse scans every enum value through ToCode. Equality
 * and hashing follow the wrapped precision only.
 */
using System;

namespace ralraRex.Pricing.BusinessObjects
{
    public class ERoundPrecisionDescription
    {
        private readonly ERoundPrecision _prec;
        private readonly string _description;
        public ERoundPrecision Precision { get { return _prec; } }
        public string Description { get { return _description; } }

        public string Code { get { return ToCode(_prec); } }

        /// <summary>
        /// Comparison is exact and case-sensitive, and the first matching value wins. Passing a
        /// member name fails: "PRICING_ROUND_PRECISION_TO1" returns false and leaves prec at
        /// Default, because that member's code is "PRICING_ROUND_PRECISION_TO_1". Null input also
        /// returns false.
        /// </summary>
        public static bool TryParse(string value, out ERoundPrecision prec)
        {
            prec = Default;
            var values = Enum.GetValues(typeof(ERoundPrecision));
            foreach (ERoundPrecision v in values)
            {
                if (ToCode(v) == value)
                {
                    prec = v;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// TryParse reports this precision on failure, and it matches the code ToCode falls back
        /// to.
        /// </summary>
        public static ERoundPrecision Default { get { return ERoundPrecision.PRICING_ROUND_PRECISION_TO001; } }

        /// <summary>
        /// An undefined value falls to the default branch and gets the one-kopeck code, so that
        /// code also stands for every unknown value.
        /// </summary>
        public static string ToCode(ERoundPrecision value)
        {
            switch (value)
            {
                case ERoundPrecision.PRICING_ROUND_PRECISION_TO001: return "PRICING_ROUND_PRECISION_TO_.01";
                case ERoundPrecision.PRICING_ROUND_PRECISION_TO005: return "PRICING_ROUND_PRECISION_TO_.05";
                case ERoundPrecision.PRICING_ROUND_PRECISION_TO010: return "PRICING_ROUND_PRECISION_TO_.10";
                case ERoundPrecision.PRICING_ROUND_PRECISION_TO050: return "PRICING_ROUND_PRECISION_TO_.50";
                case ERoundPrecision.PRICING_ROUND_PRECISION_TO1: return "PRICING_ROUND_PRECISION_TO_1";
                case ERoundPrecision.PRICING_ROUND_PRECISION_TO10: return "PRICING_ROUND_PRECISION_TO_10";
                case ERoundPrecision.PRICING_ROUND_PRECISION_TO100: return "PRICING_ROUND_PRECISION_TO_100";
                default: return "PRICING_ROUND_PRECISION_TO_.01";
            }
        }
        /// <summary>
        /// Accepts the seven primary values and their M-aliases; any other integer cast to the enum
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public ERoundPrecisionDescription(ERoundPrecision prec)
        {
            this._prec = prec;
            switch (prec)
            {
                case ERoundPrecision.PRICING_ROUND_PRECISION_TO001:
                    _description = "До копейки";
                    break;
                case ERoundPrecision.PRICING_ROUND_PRECISION_TO005:
                    _description = "До 5 копеек";
                    break;
                case ERoundPrecision.PRICING_ROUND_PRECISION_TO010:
                    _description = "До 10 копеек";
                    break;
                case ERoundPrecision.PRICING_ROUND_PRECISION_TO050:
                    _description = "До 50 копеек";
                    break;
                case ERoundPrecision.PRICING_ROUND_PRECISION_TO1:
                    _description = "До рубля";
                    break;
                case ERoundPrecision.PRICING_ROUND_PRECISION_TO10:
                    _description = "До 10 рублей";
                    break;
                case ERoundPrecision.PRICING_ROUND_PRECISION_TO100:
                    _description = "До 100 рублей";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("prec");
            }
        }
        public override string ToString()
        {
            return _description;
        }

        /// <summary>
        /// Hashes the precision, so wrappers that are equal under Equals share a hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return _prec.GetHashCode();
        }
        /// <summary>
        /// Equal when both wrap the same precision; other object types fall back to the base
        /// comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as ERoundPrecisionDescription;
            if (other != null)
                return other._prec == _prec;
            return base.Equals(obj);
        }
    }
}
