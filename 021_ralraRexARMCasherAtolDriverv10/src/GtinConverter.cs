/*
 * Builds a byte payload from a numeric GTIN and a serial string: a fixed hex prefix, then the GTIN
 * as hex, then the serial's encoded bytes as hex, all decoded together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ralraRex.ARMCommon.IO;
using ralraRex.KKMWrapper;

namespace ralraRex.ARMCasher.AtolDriver_v10
{
    internal class GtinConverter
    {
        /// <summary>
        /// Uppercase hex, zero-padded to at least 12 digits.
        /// </summary>
        private const string HexadecimalGtinLength = "X12";
        public static byte[] ConvertGtin(string gtinSting, string serialSting)
        {
            long number;
            var value = ConvertFromStringToHex(serialSting, "");

            // Throws unless the GTIN parses as a long and the serial yields at least one byte.
            if (long.TryParse(gtinSting, out number) && !string.IsNullOrEmpty(value))
            {
                var gtinHex = ConvertToHexFromNumber(number);
                // The serial's hex is always even-length, so this pads only an odd-length GTIN hex
                // (for example 13 digits become 14), keeping whole bytes.
                if ((gtinHex.Length + value.Length) % 2 == 1)
                    gtinHex = "0" + gtinHex;

                return HexadecimalConverter.HexStringToByteArray(string.Format("{0}{1}{2}", "444D", gtinHex, value));
            }
            else
                throw new Exception(KKMSysMessageUtils.GetMessageFailedChangeValueInGtinFormat(gtinSting));
        }

        public static string ConvertFromStringToHex(string sourceString, string separator)
        {
            var bytes = Encoding.Default.GetBytes(sourceString);
            var hexString = BitConverter.ToString(bytes);
            hexString = hexString.Replace("-", separator);

            return hexString;
        }

        public static string ConvertToHexFromNumber(long number, string separator = "")
        {
            var hex = number.ToString(HexadecimalGtinLength);
            int bytesLength = 2;

            // Splits the hex into two-character pairs; the default empty separator rejoins them
            // unchanged.
            List<string> result = Regex.Matches(hex, ".{1," + bytesLength + "}").Cast<Match>().Select(m => m.Value).ToList();

            return string.Join(separator, result);
        }
    }
}
