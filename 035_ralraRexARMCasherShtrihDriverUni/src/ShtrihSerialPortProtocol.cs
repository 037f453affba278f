using ralraRex.ARMCommon.IO;

namespace ralraRex.ARMCasher.ShtrihDriverUnified
{
    /// <summary>
    /// Обмен с ККТ Штрих через COM-порт.
    /// </summary>
    internal class ShtrihSerialPortProtocol : SerialPortProtocol
    {
        public ShtrihSerialPortProtocol(SPSettingsData settings)
            : base(settings)
        {
        }
    }
}
