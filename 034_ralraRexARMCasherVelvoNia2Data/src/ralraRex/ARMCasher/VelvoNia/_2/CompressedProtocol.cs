using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using ralraRex.ARMCommon.IO;

namespace ralraRex.ARMCasher.VelvoNia._2
{
    /// <summary>
    /// Сжатый обмен с ККТ: пакет — заголовок (35 байт), сжатый XML документ и хеш MD5 сжатых данных
    /// (16 байт); пакет передаётся и принимается строкой шестнадцатеричных цифр без разделителей.
    /// Длины заголовка и хеша заданы местами вызова (PriroRiaDataVerifier); порядок полей заголовка
    /// в исходниках не описан: здесь это сигнатура "PRCOMPR", версия, длина несжатого документа и
    /// длина сжатых данных (Int32, little-endian), остальное — нули.
    /// </summary>
    public class CompressedProtocol
    {
        private const int HeaderSize = 35;
        private const int HashSize = 16;
        private static readonly byte[] Signature = Encoding.ASCII.GetBytes("PRCOMPR");
        private const byte Version = 1;
        private const int SourceSizeOffset = 8;
        private const int PayloadSizeOffset = 12;

        /// <summary>
        /// Пакет с документом request в виде шестнадцатеричной строки.
        /// </summary>
        public string CreateRequest(string request)
        {
            byte[] source = Encoding.UTF8.GetBytes(request);
            byte[] payload;
            using (var buffer = new MemoryStream())
            {
                using (var deflate = new DeflateStream(buffer, CompressionMode.Compress))
                    deflate.Write(source, 0, source.Length);
                payload = buffer.ToArray();
            }

            var packet = new byte[HeaderSize + payload.Length + HashSize];
            Buffer.BlockCopy(Signature, 0, packet, 0, Signature.Length);
            packet[Signature.Length] = Version;
            Buffer.BlockCopy(BitConverter.GetBytes(source.Length), 0, packet, SourceSizeOffset, 4);
            Buffer.BlockCopy(BitConverter.GetBytes(payload.Length), 0, packet, PayloadSizeOffset, 4);
            Buffer.BlockCopy(payload, 0, packet, HeaderSize, payload.Length);
            Buffer.BlockCopy(Hash(payload), 0, packet, HeaderSize + payload.Length, HashSize);
            return HexadecimalConverter.ByteArrayToHexString(packet);
        }

        /// <summary>
        /// Документ из пакета ответа; false — хеш не совпал с полученными данными.
        /// </summary>
        public bool ParseResponse(string response, out string result)
        {
            result = null;
            if (!HeaderRecieved(response))
                throw new InvalidDataException("Ответ ККТ не является пакетом сжатого обмена");

            byte[] packet = HexadecimalConverter.HexStringToByteArray(response);
            int payloadSize = BitConverter.ToInt32(packet, PayloadSizeOffset);
            if (packet.Length != HeaderSize + payloadSize + HashSize)
                return false;

            var payload = new byte[payloadSize];
            Buffer.BlockCopy(packet, HeaderSize, payload, 0, payloadSize);
            byte[] hash = Hash(payload);
            for (int i = 0; i < HashSize; i++)
            {
                if (hash[i] != packet[HeaderSize + payloadSize + i])
                    return false;
            }

            using (var deflate = new DeflateStream(new MemoryStream(payload), CompressionMode.Decompress))
            using (var reader = new StreamReader(deflate, Encoding.UTF8))
                result = reader.ReadToEnd();
            return true;
        }

        /// <summary>
        /// Принят ли заголовок пакета (начало шестнадцатеричной строки ответа).
        /// </summary>
        public static bool HeaderRecieved(string response)
        {
            if (response == null || response.Length < HeaderSize * 2)
                return false;
            return response.StartsWith(HexadecimalConverter.ByteArrayToHexString(Signature), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Длина сжатых данных пакета в байтах по его заголовку.
        /// </summary>
        public static long GetPayloadSize(string response)
        {
            byte[] header = HexadecimalConverter.HexStringToByteArray(response.Substring(0, HeaderSize * 2));
            return BitConverter.ToInt32(header, PayloadSizeOffset);
        }

        private static byte[] Hash(byte[] data)
        {
            using (var md5 = MD5.Create())
                return md5.ComputeHash(data);
        }
    }
}
