using ralraRex.ARMCommon.IO;

namespace ralraRex.ARMCasher.AtolDriverUnified
{
    /// <summary>
    /// Обмен с ККТ АТОЛ через COM-порт.
    /// </summary>
    internal class AtolSerialPortProtocol : SerialPortProtocol
    {
        public AtolSerialPortProtocol(SPSettingsData settings)
            : base(settings)
        {
        }
    }
}
