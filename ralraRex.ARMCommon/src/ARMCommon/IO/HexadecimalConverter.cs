using System;
using System.Globalization;

namespace ralraRex.ARMCommon.IO
{
    /// <summary>
    /// Преобразования между байтами и их шестнадцатеричной записью.
    /// </summary>
    public static class HexadecimalConverter
    {
        /// <summary>
        /// "0A1B2C" для байтов 0A 1B 2C.
        /// </summary>
        public static string ByteArrayToHexString(byte[] data)
        {
            return data == null ? string.Empty : BitConverter.ToString(data).Replace("-", string.Empty);
        }

        /// <summary>
        /// "0A 1B 2C" для байтов 0A 1B 2C и разделителя ' '.
        /// </summary>
        public static string ByteArrayToHexStringSeparated(byte[] data, char separator)
        {
            return data == null ? string.Empty : BitConverter.ToString(data).Replace('-', separator);
        }

        /// <summary>
        /// Шестнадцатеричная строка (пробелы и дефисы допускаются) в байты; нечётное число цифр
        /// дополняется ведущим нулём.
        /// </summary>
        public static byte[] HexStringToByteArray(string hex)
        {
            hex = (hex ?? string.Empty).Replace(" ", string.Empty).Replace("-", string.Empty);
            if (hex.Length % 2 == 1)
                hex = "0" + hex;
            byte[] result = new byte[hex.Length / 2];
            for (int i = 0; i < result.Length; i++)
                result[i] = byte.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return result;
        }

        /// <summary>
        /// Строка шестнадцатеричных цифр в байты (как HexStringToByteArray).
        /// </summary>
        public static byte[] StringToBytesArray(string hex)
        {
            return HexStringToByteArray(hex);
        }

        /// <summary>
        /// Число в 16 шестнадцатеричных цифрах, старший байт первым: 1 даёт "0000000000000001".
        /// </summary>
        public static string LongToHexStringBigEndian(long value)
        {
            return value.ToString("X16", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Часть даты или времени (день, месяц, год от 2000, час...) одним байтом.
        /// </summary>
        public static byte HexDateX(int value)
        {
            return Convert.ToByte(value);
        }
    }
}
