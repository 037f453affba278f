/*
 * Builds 13-digit codes from 8 payload characters. A CRC8 is computed with a table filled once in
 * the constructor, written as three digits after prefix '1', and an EAN-13 check digit over those
 * 12 characters is appended. CheckBarcode validates a code by extracting its payload and
 * rebuilding the code. BarcodeValue holds the payload between calls, and the NewCode overloads and
 * CheckBarcode overwrite it.
 */
using System;
using System.Linq;
using System.Text;
using ralraRex.EShop.Interfaces.Interfaces;

namespace ralraRex.EShop.Core.Infrastructure
{
    public class Ean13CodeGenerator : IBarCodeGenerator
    {
        private const byte Poly = 0xD5;
        private const char Prefix = '1';

        private readonly byte[] _table = new byte[256];

        public Ean13CodeGenerator()
        {
            // Each entry shifts the byte left eight times, XORing Poly whenever bit 7 is set; the
            // byte cast then keeps only the low 8 bits of the int.
            for (var i = 0; i < 256; ++i)
            {
                var temp = i;

                for (var j = 0; j < 8; ++j)
                {
                    if ((temp & 0x80) != 0)
                        temp = (temp << 1) ^ Poly;
                    else
                        temp <<= 1;
                }
                _table[i] = (byte)temp;
            }
        }
        private string BarcodeValue { get; set; }

        private byte Crc8(params byte[] bytes)
        {
            byte crc = 0;
            if (bytes != null && bytes.Length > 0)
                foreach (var b in bytes)
                    crc = _table[crc ^ b];
            return crc;
        }

        private int ChecksumEan13(string data)
        {
            if (data.Length != 12 && data.Length != 13)
                throw new ArgumentException("Длина штрихкода не подходит под формат EAN 13.");
            if (data.Any(t => t < '0' || t > '9'))
                throw new ArgumentException("Штрихкод содержит запрещенные символы для формата EAN 13.");

            var sum = 0;
            // Weights go by 1-based position from the left: even positions ×3, odd ×1. For
            // "123456789012", odd digits sum to 26, even digits 22×3=66, total 92, check digit
            // (10-2)%10=8.
            for (var i = data.Length; i >= 1; i--)
            {
                var digit = Convert.ToInt32(data.Substring(i - 1, 1));
                if (i % 2 == 0)
                {
                    sum += digit * 3;
                }
                else
                {
                    sum += digit * 1;
                }
            }
            return ((10 - (sum % 10)) % 10);
        }

        /// <summary>
        /// Проверяет, что штрихкод соответствует внутреннему формату:
        /// префикс '1', три цифры CRC8 от полезной части, 8 полезных символов
        /// и контрольная цифра EAN 13.
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public bool CheckBarcode(string barcode)
        {
            // Проверка общей длины.
            if (barcode.Length != 13 || barcode[0] != Prefix)
                return false;

            // Выделение следующих чистых 8 символов.
            var s = barcode.Substring(4);
            // Dropping the prefix and the three CRC digits, then the final check digit, leaves the
            // 8 payload characters. Rebuilding and comparing the whole string checks the CRC and
            // the check digit together; a wrong length or non-digit payload throws inside and
            // returns false.
            s = s.Substring(0, s.Length - 1);

            try
            {
                var newCode = NewCode(s);
                return barcode == newCode;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public string NewCode(string barcodeValue)
        {
            this.BarcodeValue = barcodeValue;
            return this.NewCode();
        }

        public string NewCode()
        {
            if (this.BarcodeValue.Length != 8)
                throw new ArgumentException("Количество полезных символов штрих-кода не равно 8.");

            var crc = Crc8(Encoding.ASCII.GetBytes(this.BarcodeValue));
            // The CRC is 0..255, so "D3" always gives three digits (7 becomes "007"), making 12
            // characters before the check digit.
            var newCode = Prefix + crc.ToString("D3") + this.BarcodeValue;
            var checksum = ChecksumEan13(newCode);
            return newCode + checksum;
        }

        public string NewCode(int barcodeValue)
        {
            // "D8" zero-pads, so 42 becomes "00000042"; values above 99999999 and negative values
            // give nine characters, and NewCode throws.
            return this.NewCode(barcodeValue.ToString("D8"));
        }
    }
}
