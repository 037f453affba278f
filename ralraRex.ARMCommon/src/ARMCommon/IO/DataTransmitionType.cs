namespace ralraRex.ARMCommon.IO
{
    /// <summary>
    /// Канал обмена с устройством.
    /// </summary>
    public enum DataTransmitionType
    {
        /// <summary>COM-порт.</summary>
        SerialPort = 0,

        /// <summary>TCP/IP.</summary>
        TCP = 1
    }
}
