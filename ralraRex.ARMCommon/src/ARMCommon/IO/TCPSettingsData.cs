/*
 * Connection settings for the TCP transmitter: the shared timing and logging values plus the host
 * and port that Connect hands to TcpClient.Connect.
 */
namespace ralraRex.ARMCommon.IO
{
    /// <summary>
    /// Настройки обмена по TCP/IP.
    /// </summary>
    public class TCPSettingsData : ISettingsDataTransmitter
    {
        public DataTransmitionType TransmitionType { get; set; }

        public int SleepTime { get; set; }

        public int Timeout { get; set; }

        public bool WriteLog { get; set; }

        public string IpAddress { get; set; }

        public int IpPortNumber { get; set; }
    }
}
