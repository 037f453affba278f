namespace ralraRex.ARMCommon.IO
{
    /// <summary>
    /// Настройки обмена через COM-порт.
    /// </summary>
    public class SPSettingsData : ISettingsDataTransmitter
    {
        public DataTransmitionType TransmitionType { get; set; }

        public int SleepTime { get; set; }

        public int Timeout { get; set; }

        public bool WriteLog { get; set; }

        /// <summary>Имя порта, например "COM1".</summary>
        public string PortName { get; set; }

        /// <summary>Скорость порта, бод.</summary>
        public long Speed { get; set; }
    }
}
