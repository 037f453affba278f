/*
 * Wraps a RegReestrPriceNumericCompare value with its comparison symbol for display, and Mathes
 * applies the chosen operator to a price. Equality goes by the wrapped operator, so a selected
 * item can be matched against a freshly built one. Mathes and the constructor treat None
 * differently: one throws, the other gives a blank label.
 */
using System;

namespace ralraRex.RegReestr.Client
{
    public class RegReestrPriceNumericCompareDescription
    {
        private readonly RegReestrPriceNumericCompare type;
        private readonly string description;

        public RegReestrPriceNumericCompare Type
        {
            get { return type; }
        }

        public string Description
        {
            get { return description; }
        }

        /// <summary>
        /// Unlike the tri-state description, unrecognised values, including None, do not throw but
        /// get an empty label, which lets None appear in a list as a blank entry.
        /// </summary>
        public RegReestrPriceNumericCompareDescription(RegReestrPriceNumericCompare type)
        {
            this.type = type;

            switch (type)
            {
                case RegReestrPriceNumericCompare.LowerThan:
                    description = "<";
                    break;

                case RegReestrPriceNumericCompare.LowerThenOrEqual:
                    description = "<=";
                    break;

                case RegReestrPriceNumericCompare.Equal:
                    description = "=";
                    break;

                case RegReestrPriceNumericCompare.GreaterThan:
                    description = ">";
                    break;

                case RegReestrPriceNumericCompare.GreaterThanOrEqual:
                    description = ">=";
                    break;


                default:
                    description = string.Empty;
                    break;
            }
        }

        public override string ToString()
        {
            return description;
        }

        /// <summary>
        /// Two instances built from GreaterThan are equal even though they are different objects;
        /// non-description objects fall back to reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            var regReestrPriceNumericCompareDescription = obj as RegReestrPriceNumericCompareDescription;
            return regReestrPriceNumericCompareDescription != null ? regReestrPriceNumericCompareDescription.type == type : base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Price is the left operand and priceValue the right. For example, price 150 with
        /// GreaterThan and priceValue 100 returns true, while LowerThan with the same numbers
        /// returns false. Decimal comparison ignores trailing zeros, so 100.0m equals 100m. None
        /// and unknown values throw, so callers must skip price filtering when no operator is
        /// selected.
        /// </summary>
        public static bool Mathes(decimal price, RegReestrPriceNumericCompare compare, decimal priceValue)
        {
            switch (compare)
            {
                case RegReestrPriceNumericCompare.LowerThan:
                    return price < priceValue;

                case RegReestrPriceNumericCompare.LowerThenOrEqual:
                    return price <= priceValue;

                case RegReestrPriceNumericCompare.Equal:
                    return price == priceValue;

                case RegReestrPriceNumericCompare.GreaterThan:
                    return price > priceValue;

                case RegReestrPriceNumericCompare.GreaterThanOrEqual:
                    return price >= priceValue;

                case RegReestrPriceNumericCompare.None:
                default:
                    throw new ArgumentOutOfRangeException("compare");
            }
        }
    }
}
