/*
 * Builds a space-separated hex byte string from a numeric GTIN and a serial. The string starts
 * with the fixed "44 4D", then has the GTIN as at least 12 hex digits in pairs, then the serial's
 * bytes in the platform default encoding. For GTIN "1" and serial "AB" the result is "44 4D 00 00
 * 00 00 00 01 41 42".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace AtolOnline.BusinessLogic
{
    class GtinConverter
    {
        private const string HexadecimalGtinLength = "X12";

        public static string ConvertGtin(string gtinSting, string serialSting)
        {
            long gtinNumber;
            string serialHex;
            string gtinHex;

            serialHex = ConvertFromStringToHex(serialSting,separator:" ");

            // Throws when the GTIN is not a valid long or the serial gives no bytes, for example
            // an empty serial.
            if (long.TryParse(gtinSting,out gtinNumber) && !string.IsNullOrEmpty(serialHex))
            {
                gtinHex = ConvertToHexFromNumber(gtinNumber,separator:" ");
                return string.Format("44 4D {0} {1}", gtinHex, serialHex);
            }

            throw new Exception(string.Format("Не удалось преобразовать значение {0} в GTIN формат", gtinSting));
        }

        #region Преобразование в Hex

        public static string ConvertFromStringToHex(string sourceString, string separator)
        {
            // Encoding.Default depends on the platform, so non-ASCII serial characters may give
            // different bytes on different systems. A null serial throws here.
            byte[] serialBytes = Encoding.Default.GetBytes(sourceString);
            string serialHex = BitConverter.ToString(serialBytes);
            return serialHex.Replace("-", separator);
        }

        public static string ConvertToHexFromNumber(long number, string separator="")
        {
            // X12 pads to at least 12 uppercase hex digits, so 1 becomes 000000000001. Larger
            // values simply get longer.
            string gtinHex = number.ToString(HexadecimalGtinLength);
            int concatHexNumberLength = 2;

            // Splits into pairs from the left, so an odd digit count leaves a single digit last.
            List<string> hexArray = Regex.Matches(gtinHex, @".{1,"+concatHexNumberLength+"}").Cast<Match>().Select(m => m.Value).ToList();
            return String.Join(@separator, hexArray);
        }

        #endregion Преобразование в Hex
    }
}
