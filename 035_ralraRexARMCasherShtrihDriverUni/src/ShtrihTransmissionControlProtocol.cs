using ralraRex.ARMCommon.IO;

namespace ralraRex.ARMCasher.ShtrihDriverUnified
{
    /// <summary>
    /// Обмен с ККТ Штрих по TCP/IP.
    /// </summary>
    internal class ShtrihTransmissionControlProtocol : TransmissionControlProtocol
    {
        public ShtrihTransmissionControlProtocol(TCPSettingsData settings)
            : base(settings)
        {
        }
    }
}
