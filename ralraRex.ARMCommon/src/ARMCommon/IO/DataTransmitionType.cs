namespace ralraRex.ARMCommon.IO
{
    /// <summary>
    /// Канал обмена с устройством (синонимы — имена, которыми каналы называют драйверы).
    /// </summary>
    public enum DataTransmitionType
    {
        /// <summary>COM-порт.</summary>
        SerialPort = 0,
        COM = SerialPort,
        Com = SerialPort,

        /// <summary>TCP/IP.</summary>
        TCP = 1,
        Tcp = TCP
    }
}
