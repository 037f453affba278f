/*
 * Pairs each PriceSale value with a display description and a short code string, and turns codes
 * back into values. Parse builds a description for every enum value and compares codes. Equality
 * compares only the wrapped value.
 */
using System;

namespace ralraRex.PriceList.PriceList.Client
{
    public class PriceSaleDescription
    {
        /// <summary>
        /// Values that no case handles leave Description and Code null.
        /// </summary>
        public PriceSaleDescription(PriceSale iFormat)
        {
            Price = iFormat;
            switch (iFormat)
            {
                case PriceSale.PRICE:
                    Description = "По прайсу";
                    Code = "PRICE";
                    break;

                case PriceSale.SUPPLIER:
                    Description = "Цена поставщика";
                    Code = "SUPPLIER";
                    break;

                case PriceSale.RETAIL:
                    Description = "Цена розничная";
                    Code = "RETAIL";
                    break;
            }
        }

        public static PriceSale Default
        {
            get
            {
                return PriceSale.PRICE;
            }
        }

        public PriceSale Price { get; private set; }
        public String Description { get; private set; }
        public String Code { get; private set; }

        /// <summary>
        /// The comparison is case-sensitive. For example, "RETAIL" yields RETAIL and true, while
        /// "retail" yields false with pricaSale left at Default (PRICE).
        /// </summary>
        public static bool Parse(String code, out PriceSale pricaSale)
        {
            var vals = Enum.GetValues(typeof(PriceSale));
            pricaSale = Default;
            foreach (PriceSale item in vals)
            {
                var desc = new PriceSaleDescription(item);
                if (desc.Code.Equals(code))
                {
                    pricaSale = item;
                    return true;
                }
            }
            return false;
        }

        public override string ToString()
        {
            return Description;
        }

        /// <summary>
        /// Two descriptions are equal when they wrap the same PriceSale, whatever their text. Any
        /// other object falls back to reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as PriceSaleDescription;
            if (other != null)
                return other.Price == Price;
            return base.Equals(obj);
        }
    }
}
