namespace ralraRex.ARMCasher.AtolDriverUnified
{
    /// <summary>
    /// Контрольная сумма пакета протокола АТОЛ: CRC8, полином 0x31, начальное значение 0xFF.
    /// </summary>
    internal static class CRC8Generator
    {
        private const byte Polynomial = 0x31;

        private const byte InitialValue = 0xFF;

        public static byte ComputeChecksum(byte[] data)
        {
            byte crc = InitialValue;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                    crc = (crc & 0x80) != 0 ? (byte)((crc << 1) ^ Polynomial) : (byte)(crc << 1);
            }
            return crc;
        }
    }
}
