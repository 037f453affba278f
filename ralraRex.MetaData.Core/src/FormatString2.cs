/*
 * Maps an EFormatString value to a .NET custom numeric format string.
 */
using ralraRex.MetaData.Core.Enums;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Строки формата .NET для форматов EFormatString.
    /// </summary>
    public static class FormatString2
    {
        public static string Format(EFormatString format)
        {
            switch (format)
            {
                // For 12.5, "0.00" gives "12.50". "0.###" shows 1.25 as "1.25" and 2 as "2".
                case EFormatString.Money:
                    return "0.00";
                case EFormatString.Quantity:
                    return "0.###";
                // Any value not listed gets "0", which rounds to a whole number: 3.6 shows as "4".
                default:
                    return "0";
            }
        }
    }
}
