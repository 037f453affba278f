// Stand-in for DevExpress.Utils.FormatInfo: the display format of a value (format type and string).
using System;

namespace DevExpress.Utils
{
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = "";

        public string GetDisplayText(object value)
        {
            if (value == null || value is DBNull) return "";
            if (FormatType == FormatType.None || string.IsNullOrEmpty(FormatString)) return Convert.ToString(value);
            var f = value as IFormattable;
            if (f == null) return string.Format(FormatString.Contains("{") ? FormatString : "{0:" + FormatString + "}", value);
            return FormatString.Contains("{") ? string.Format(FormatString, value) : f.ToString(FormatString, null);
        }
    }
}
