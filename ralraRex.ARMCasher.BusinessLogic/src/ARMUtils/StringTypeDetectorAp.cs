using System;
using System.Text.RegularExpressions;

namespace ralraRex.ARMUtils
{
    /// <summary>
    /// Определяет, чем является строка поиска окна подбора аптечной сети (StringTypeAp).
    /// Префиксы: "~" — артикул поставщика, "$" — торговое наименование, "&amp;" — действующее
    /// вещество, "!" — производитель, "%" — ЖНВЛП, "^" — ГКК; при расширенном поиске строка
    /// текста уточняется у кассира (extendedSearch).
    /// </summary>
    public static class StringTypeDetectorAp
    {
        private static readonly Regex KizRx = new Regex(@"^01\d{14}21\S+");
        private static readonly Regex PriceRx = new Regex(@"^\d+[.,]\d{0,2}$");
        private static readonly Regex Digits = new Regex(@"^\d+$");

        public static StringTypeAp GetStringType(string text)
        {
            return GetStringType(text, false, null);
        }

        /// <param name="text">Строка поиска.</param>
        /// <param name="isExtSearch">Включён расширенный поиск.</param>
        /// <param name="extendedSearch">
        /// Для текста при расширенном поиске: спрашивает вид поиска (бросает
        /// ExtendedSearchCancelException при отказе).
        /// </param>
        public static StringTypeAp GetStringType(string text, bool isExtSearch, Func<StringTypeAp> extendedSearch)
        {
            string s = (text ?? string.Empty).Trim();
            if (s.Length == 0)
                return StringTypeAp.Empty;
            switch (s[0])
            {
                case '~': return StringTypeAp.Article;
                case '$': return StringTypeAp.TradeName;
                case '&': return StringTypeAp.ActSubstance;
                case '!': return StringTypeAp.Manufacturer;
                case '%': return StringTypeAp.Jnvlp;
                case '^': return StringTypeAp.Gcc;
                case '#': return StringTypeAp.Son;
            }
            if (KizRx.IsMatch(s))
                return StringTypeAp.Kiz;
            if (PriceRx.IsMatch(s))
                return StringTypeAp.Price;
            if (Digits.IsMatch(s))
            {
                if (s[0] == '2' && (s.Length == 12 || s.Length == 13))
                    return StringTypeAp.Gtin;
                if (s.Length == 8 || s.Length == 13)
                    return StringTypeAp.Ean;
                if (s.Length >= 12)
                    return StringTypeAp.Barcode;
                return StringTypeAp.GoodsCode;
            }
            if (isExtSearch && extendedSearch != null)
                return extendedSearch();
            return StringTypeAp.Name;
        }
    }

    /// <summary>Кассир отказался уточнять вид расширенного поиска.</summary>
    public class ExtendedSearchCancelException : Exception
    {
        public ExtendedSearchCancelException()
            : base("Поиск отменён")
        {
        }
    }
}
