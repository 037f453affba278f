using ralraRex.ARMCommon.IO;

namespace ralraRex.ARMCasher.AtolDriverUnified
{
    /// <summary>
    /// Запрос к ККТ: команда буфера, флаги задания, резервные байты и команда действия
    /// с её данными (Data).
    /// </summary>
    public class AtolRequestData : RequestData
    {
        /// <summary>
        /// Команда буфера
        /// </summary>
        public AtolBufferComands BufferComand { get; set; }

        /// <summary>
        /// Флаги задания
        /// </summary>
        public AtolFlags Flag { get; set; }

        /// <summary>
        /// Резервные байты между номером задания и командой действия
        /// </summary>
        public byte[] Reserved { get; set; }

        /// <summary>
        /// Команда действия
        /// </summary>
        public AtolActionCommand ActionCommand { get; set; }
    }
}
