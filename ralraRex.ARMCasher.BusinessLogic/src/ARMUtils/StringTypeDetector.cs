/*
 * Classifies what a cashier typed into the search box and turns search masks into
 * regular-expression text. GetStringType trims the input and tries its rules in a fixed order:
 * empty and "*", a one-character prefix, phone forms, a marking-code form, a price, non-digit
 * text, configured discount-card masks, then digit lengths. The first rule that matches wins. The
 * two pattern methods share one mask conversion in MaskBody.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using ralraRex.ARMCasher.BusinessLogic;

namespace ralraRex.ARMUtils
{
    /// <summary>
    /// Определяет, чем является строка поиска кассира, и строит по маске поиска регулярные
    /// выражения отбора.
    /// </summary>
    public static class StringTypeDetector
    {
        private static readonly Regex Digits = new Regex(@"^\d+$");
        private static readonly Regex PriceRx = new Regex(@"^\d+[.,]\d{0,2}$");
        private static readonly Regex PhoneRx = new Regex(@"^(\+7|8)\d{10}$");
        /// <summary>
        /// Matches 01, fourteen digits, 21 and at least one non-space character at the start. There
        /// is no end anchor, so anything may follow.
        /// </summary>
        private static readonly Regex KizRx = new Regex(@"^01\d{14}21\S+");

        public static StringType GetStringType(this string text)
        {
            string s = (text ?? string.Empty).Trim();
            if (s.Length == 0)
                return StringType.Empty;
            if (s == "*")
                return StringType.All;
            switch (s[0])
            {
                case '~': return StringType.ExBarcode;
                case '#': return StringType.SerialNumber;
                case '!': return StringType.Manufacturer;
                case '@': return StringType.InnString;
                case '=': return StringType.WareShortCode;
            }
            if (s.StartsWith("+7(", StringComparison.Ordinal))
                return StringType.PhoneSearch;
            if (PhoneRx.IsMatch(s))
                return StringType.Phone;
            if (KizRx.IsMatch(s))
                return StringType.KiZ;
            // A price needs a separator: "12,5" and "12." are prices, while "125" falls through to
            // the digit rules.
            if (PriceRx.IsMatch(s))
                return StringType.Price;
            if (!Digits.IsMatch(s))
                return StringType.Name;
            // From here s is all digits. Discount-card masks are checked before the length rules,
            // so a matching 13-digit number starting with 2 is a discount card, not an internal
            // barcode.
            if (IsDiscountCard(s))
                return StringType.DiscountCard;
            if (s.Length == 18 || (s.Length == 20 && s.StartsWith("00", StringComparison.Ordinal)))
                return StringType.BoxBarcode;
            if (s[0] == '2' && s.Length == 13)
                return StringType.InternalBarcode;
            if (s[0] == '2' && s.Length == 12)
                return StringType.InternalBarcodeShort;
            // Digit strings of length 8 or 12 to 14 are barcodes, and 7 or fewer are numbers.
            // Every other length (9 to 11, 15 to 17, 19, over 20, or 20 not starting with 00) also
            // ends as Barcode.
            if (s.Length == 8 || (s.Length >= 12 && s.Length <= 14))
                return StringType.Barcode;
            return s.Length <= 7 ? StringType.Number : StringType.Barcode;
        }

        /// <summary>
        /// Подходит ли номер под одну из масок дисконтных карт (маски через ";", "?" — любая
        /// цифра, "*" — любые символы).
        /// </summary>
        public static bool IsDiscountCard(string text)
        {
            string masks;
            try
            {
                DiscountCardMask mask = AppConfigurator.DiscountCardMask;
                masks = mask == null ? null : mask.Mask;
            }
            catch (Exception)
            {
                // Any failure while reading the configured mask counts as "not a discount card",
                // so classification continues with the length rules.
                return false;
            }
            return IsDiscountCard(text, masks);
        }

        public static bool IsDiscountCard(string text, string masks)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(masks))
                return false;
            // Each mask is escaped, then its escaped "?" and "*" become a digit and any run of
            // characters. For example, "12??" becomes ^12\d\d$, which matches 1234 but not 12345
            // or 12ab.
            return masks.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(m => "^" + Regex.Escape(m.Trim()).Replace(@"\?", @"\d").Replace(@"\*", ".*") + "$")
                .Any(p => Regex.IsMatch(text, p));
        }

        /// <summary>
        /// Строгий шаблон: строка целиком совпадает с маской ("*" — любые символы, "?" — один).
        /// </summary>
        public static string GetHardSearchPattern(string mask)
        {
            return "^" + MaskBody(mask) + "$";
        }

        /// <summary>Шаблон начала строки: строка начинается с маски (без учёта регистра).</summary>
        public static string GetStartSearchPattern(string mask)
        {
            return "(?i)^" + MaskBody(mask);
        }

        private static string MaskBody(string mask)
        {
            // "%" works like "*". The hard pattern is case-sensitive, while the start pattern adds
            // (?i): "asp*n" gives ^asp.*n$ and (?i)^asp.*n respectively.
            return Regex.Escape((mask ?? string.Empty).Trim()).Replace(@"\*", ".*").Replace(@"\?", ".").Replace("%", ".*");
        }
    }
}
