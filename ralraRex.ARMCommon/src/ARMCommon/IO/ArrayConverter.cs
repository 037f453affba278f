using System;
using System.Collections.Generic;
using System.Text;

namespace ralraRex.ARMCommon.IO
{
    /// <summary>
    /// Операции над байтовыми массивами протоколов обмена с устройствами.
    /// </summary>
    public static class ArrayConverter
    {
        /// <summary>
        /// Число в size байтах от младшего к старшему (little-endian); с decimals знаками после
        /// запятой число сначала умножается на 10^decimals: ConvertToArrayX(12.34m, 5, 2) даёт
        /// D2 04 00 00 00.
        /// </summary>
        public static byte[] ConvertToArrayX(decimal value, int size, int decimals = 0)
        {
            long number = decimal.ToInt64(decimal.Round(value * Pow10(decimals), MidpointRounding.AwayFromZero));
            byte[] result = new byte[size];
            for (int i = 0; i < size; i++)
            {
                result[i] = (byte)(number & 0xFF);
                number >>= 8;
            }
            return result;
        }

        /// <summary>
        /// Число в size байтах от старшего к младшему (big-endian).
        /// </summary>
        public static byte[] ConvertToArrayReverse(long value, int size)
        {
            byte[] result = new byte[size];
            for (int i = size - 1; i >= 0; i--)
            {
                result[i] = (byte)(value & 0xFF);
                value >>= 8;
            }
            return result;
        }

        public static byte[] Combine(params byte[][] arrays)
        {
            int length = 0;
            foreach (byte[] array in arrays)
                length += array == null ? 0 : array.Length;
            byte[] result = new byte[length];
            int offset = 0;
            foreach (byte[] array in arrays)
            {
                if (array == null)
                    continue;
                Buffer.BlockCopy(array, 0, result, offset, array.Length);
                offset += array.Length;
            }
            return result;
        }

        /// <summary>
        /// length байт начиная с start.
        /// </summary>
        public static byte[] Substring(byte[] source, int start, int length)
        {
            byte[] result = new byte[length];
            Array.Copy(source, start, result, 0, length);
            return result;
        }

        /// <summary>
        /// До length байт начиная с start: у конца массива — сколько осталось (блок данных,
        /// последний из которых короче), за концом — пустой массив.
        /// </summary>
        public static byte[] SubstringTaleSafeMode(this byte[] source, int start, int length)
        {
            int count = Math.Min(length, source.Length - start);
            return count > 0 ? Substring(source, start, count) : new byte[0];
        }

        /// <summary>
        /// Байты с start по end (не включая end).
        /// </summary>
        public static byte[] Slice(byte[] source, int start, int end)
        {
            return Substring(source, start, end - start);
        }

        /// <summary>
        /// Дополняет массив нулями в конце до length байт (для чтения little-endian числа меньшей
        /// длины); более длинный массив возвращается как есть.
        /// </summary>
        public static byte[] ExpandTo(byte[] source, int length)
        {
            if (source.Length >= length)
                return source;
            byte[] result = new byte[length];
            Buffer.BlockCopy(source, 0, result, 0, source.Length);
            return result;
        }

        public static byte[] StringToBytesArray(Encoding encoding, string value)
        {
            return encoding.GetBytes(value ?? string.Empty);
        }

        /// <summary>
        /// Строка в кодировке encoding, обрезанная до maxLength байт.
        /// </summary>
        public static byte[] StringToBytesArray(Encoding encoding, string value, int maxLength)
        {
            byte[] bytes = StringToBytesArray(encoding, value);
            return bytes.Length > maxLength ? Substring(bytes, 0, maxLength) : bytes;
        }

        /// <summary>
        /// Строка ровно в length байт: длинная обрезается, короткая дополняется символом fill.
        /// </summary>
        public static byte[] StringToBytesArray(Encoding encoding, string value, int length, char fill)
        {
            byte[] bytes = StringToBytesArray(encoding, value, length);
            if (bytes.Length == length)
                return bytes;
            byte[] fillByte = encoding.GetBytes(new[] { fill });
            byte[] result = new byte[length];
            Buffer.BlockCopy(bytes, 0, result, 0, bytes.Length);
            for (int i = bytes.Length; i < length; i++)
                result[i] = fillByte[0];
            return result;
        }

        public static void AddFirst(ref byte[] array, byte value)
        {
            Insert(ref array, value, 0);
        }

        public static void AddLast(ref byte[] array, byte value)
        {
            Insert(ref array, value, array.Length);
        }

        public static void Insert(ref byte[] array, byte value, int index)
        {
            byte[] result = new byte[array.Length + 1];
            Buffer.BlockCopy(array, 0, result, 0, index);
            result[index] = value;
            Buffer.BlockCopy(array, index, result, index + 1, array.Length - index);
            array = result;
        }

        public static int IndexOf(byte[] array, byte value)
        {
            return Array.IndexOf(array, value);
        }

        /// <summary>
        /// Делит поток на кадры, каждый из которых начинается байтом separator (он остаётся первым
        /// байтом кадра); байты до первого separator отбрасываются.
        /// </summary>
        public static byte[][] Separate(byte[] source, byte separator)
        {
            List<byte[]> result = new List<byte[]>();
            int start = -1;
            for (int i = 0; i < source.Length; i++)
            {
                if (source[i] != separator)
                    continue;
                if (start >= 0)
                    result.Add(Slice(source, start, i));
                start = i;
            }
            if (start >= 0)
                result.Add(Slice(source, start, source.Length));
            return result.ToArray();
        }

        private static decimal Pow10(int power)
        {
            decimal result = 1;
            for (int i = 0; i < power; i++)
                result *= 10;
            return result;
        }
    }
}
