/*
 * Maps each ChoiceLot value to display text and a code string, and turns a code string back into
 * the enum. Parse builds a description for every enum value and compares codes. Equals treats two
 * descriptions as equal when they wrap the same value, which lets them be matched when shown as
 * list items.
 */
namespace ralraRex.PriceList.PriceList.Client
{
    using System;
    using System.Runtime.CompilerServices;

    public class ChoiceLotDescription
    {
        public ChoiceLotDescription(ChoiceLot iFormat)
        {
            this.Lot = iFormat;
            switch (iFormat)
            {
                case ChoiceLot.GOODS:
                    this.Description = "Товар";
                    this.Code = "GOODS";
                    return;

                case ChoiceLot.PRICE:
                    this.Description = "Прайс";
                    this.Code = "PRICE";
                    return;
            }
        }

        /// <summary>
        /// The code comparison is ordinal and case-sensitive. For example, "GOODS" returns true
        /// with GOODS, while "goods" returns false and leaves the out value at Default, which is
        /// PRICE.
        /// </summary>
        public static bool Parse(string code, out ChoiceLot importFormat)
        {
            Array allFormats = Enum.GetValues(typeof(ChoiceLot));
            importFormat = Default;

            foreach (ChoiceLot format in allFormats)
            {
                var fd = new ChoiceLotDescription(format);
                if (fd.Code.Equals(code))
                {
                    importFormat = format;
                    return true;
                }
            }
            return false;
        }

        public override string ToString()
        {
            return this.Description;
        }

        public override bool Equals(object obj)
        {
            ChoiceLotDescription ifd = obj as ChoiceLotDescription;
            if (ifd != null)
            {
                // Two descriptions match on the wrapped value alone; for any other kind of object
                // the check falls back to reference equality.
                return ifd.Lot == this.Lot;
            }
            return base.Equals(obj);
        }

        public static ChoiceLot Default
        {
            get
            {
                return ChoiceLot.PRICE;
            }
        }

        public ChoiceLot Lot { get; private set; }
        public string Description { get; private set; }
        public string Code { get; private set; }
    }
}
