/*
 * Maps document-type values to database codes and to display text; for the text, the value is
 * treated as bit flags.
 */
using System.Collections.Generic;

namespace ralraRex.Dictionary.Client.Goods
{
    public class DocTypeSelectGoodsDescription
    {
        readonly DocTypeSelectGoods _value;

        public DocTypeSelectGoodsDescription(DocTypeSelectGoods value)
        {
            _value = value;
        }

        public DocTypeSelectGoods Value
        {
            get { return _value; }
        }

        public static string ToCode(DocTypeSelectGoods value)
        {
            switch (value)
            {
                case DocTypeSelectGoods.Invoice:
                    return "INVOICE";
                case DocTypeSelectGoods.Request:
                    return "REQUEST";
                default:
                    // Members other than Invoice and Request have no code and yield null.
                    return null;
            }
        }

        /// <summary>
        /// Bit 1 adds the invoice name and bit 2 the request name, joined by a comma: 3 gives both,
        /// 2 gives only the request name, and 0 gives an empty string.
        /// </summary>
        public static string ToString(int value)
        {
            var res = new List<string>();
            if ((value & 1) == 1)
                res.Add("Приходная накладная");
            if ((value & 2) == 2)
                res.Add("Заявка");
            return string.Join(", ", res.ToArray());
        }

        public override string ToString()
        {
            return ToString((int) _value);
        }
    }
}
