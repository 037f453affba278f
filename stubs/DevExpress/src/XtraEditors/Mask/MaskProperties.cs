// Stand-in for DevExpress.XtraEditors.Mask.MaskProperties: the input mask of a text editor. Numeric
// masks take numbers only and give a decimal value; a RegEx mask takes text matching the expression.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace DevExpress.XtraEditors.Mask
{
    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
        public string EditMask { get; set; } = "";
        public bool UseMaskAsDisplayFormat { get; set; }

        /// <summary>Whether text typed so far can still become valid input for the mask.</summary>
        internal bool Allows(string text, CultureInfo culture)
        {
            switch (MaskType)
            {
                case MaskType.Numeric:
                    foreach (char c in text)
                        if (!char.IsDigit(c) && c != '-' && c != '.' && c != ',' && c != ' ' && !culture.NumberFormat.NumberDecimalSeparator.Contains(c.ToString()))
                            return false;
                    return true;
                case MaskType.RegEx:
                    return true;
                default:
                    return true;
            }
        }

        /// <summary>Whether the finished text is valid for the mask.</summary>
        internal bool IsValid(string text)
        {
            if (MaskType == MaskType.RegEx && !string.IsNullOrEmpty(EditMask) && !string.IsNullOrEmpty(text))
                return Regex.IsMatch(text, "^(?:" + EditMask + ")$");
            return true;
        }

        /// <summary>The edit value that the text stands for: a decimal or date for those masks, else the text.</summary>
        internal object Parse(string text)
        {
            if (MaskType == MaskType.Numeric)
            {
                if (string.IsNullOrWhiteSpace(text)) return null;
                decimal d;
                string t = text.Replace(" ", "").Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                return decimal.TryParse(t, NumberStyles.Number, CultureInfo.CurrentCulture, out d) ? (object)d : null;
            }
            if (MaskType == MaskType.DateTime)
            {
                DateTime dt;
                return DateTime.TryParse(text, out dt) ? (object)dt : null;
            }
            return text;
        }

        /// <summary>The value as the mask writes it.</summary>
        internal string Format(object value)
        {
            if (value == null || value is DBNull) return "";
            var f = value as IFormattable;
            if (f != null && MaskType != MaskType.RegEx && !string.IsNullOrEmpty(EditMask))
            {
                try { return f.ToString(EditMask, CultureInfo.CurrentCulture); } catch (FormatException) { }
            }
            return Convert.ToString(value);
        }
    }
}
