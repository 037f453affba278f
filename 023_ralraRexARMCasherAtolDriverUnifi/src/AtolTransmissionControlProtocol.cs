using ralraRex.ARMCommon.IO;

namespace ralraRex.ARMCasher.AtolDriverUnified
{
    /// <summary>
    /// Обмен с ККТ АТОЛ по TCP/IP.
    /// </summary>
    internal class AtolTransmissionControlProtocol : TransmissionControlProtocol
    {
        public AtolTransmissionControlProtocol(TCPSettingsData settings)
            : base(settings)
        {
        }
    }
}
