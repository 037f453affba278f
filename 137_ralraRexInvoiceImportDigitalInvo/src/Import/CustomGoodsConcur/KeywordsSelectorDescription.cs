/*
 * Pairs each KeywordsSelector value with a display text and the code that KeywordsLoader sends as
 * @selector. A selector other than Goods or EsGoods makes the constructor throw. Equality and
 * hashing follow the selector alone.
 */
using System;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Import.CustomGoodsConcur
{
    public class KeywordsSelectorDescription
    {
        private readonly KeywordsSelector _selector;
        private readonly string _description;
        private readonly string _code;

        public KeywordsSelector Selector
        {
            get { return _selector; }
        }

        public string Description
        {
            get { return _description; }
        }

        public string Code
        {
            get { return _code; }
        }

        public KeywordsSelectorDescription(KeywordsSelector selector)
        {
            _selector = selector;
            switch (selector)
            {
                case KeywordsSelector.Goods:
                    _description = "Товары";
                    _code = "GOODS";
                    break;
                case KeywordsSelector.EsGoods:
                    _description = "Товары ЕС";
                    _code = "ES_GOODS";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("selector");
            }
        }

        public override string ToString()
        {
            return _description;
        }

        /// <summary>
        /// Two descriptions are equal when their selectors match; any other object falls back to
        /// reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            var descr = obj as KeywordsSelectorDescription;
            if (descr != null)
            {
                return descr._selector == _selector;
            }
            return base.Equals(obj);
        }

        /// <summary>
        /// Hash of the selector, consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return _selector.GetHashCode();
        }

        /// <summary>
        /// Matches the code against every enum value, ignoring case, so "es_goods" yields EsGoods.
        /// On no match it returns false and sets Goods as the out value.
        /// </summary>
        public static bool TryParse(string selectorString, out KeywordsSelector selector)
        {
            var selectors = Enum.GetValues(typeof (KeywordsSelector));
            foreach (KeywordsSelector item in selectors)
            {
                if (new KeywordsSelectorDescription(item).Code.Equals(selectorString, StringComparison.InvariantCultureIgnoreCase))
                {
                    selector = item;
                    return true;
                }
            }
            selector = KeywordsSelector.Goods;
            return false;
        }
    }
}
