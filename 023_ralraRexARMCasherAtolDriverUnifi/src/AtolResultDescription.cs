namespace ralraRex.ARMCasher.AtolDriverUnified
{
    /// <summary>
    /// Результат выполнения команды ККТ: код ошибки и его описание.
    /// </summary>
    public class AtolResultDescription
    {
        /// <summary>
        /// Код ошибки (0 — команда выполнена)
        /// </summary>
        public int ResultCode { get; set; }

        /// <summary>
        /// Описание ошибки
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Состояние задания в буфере ККТ
        /// </summary>
        public AtolTaskStatus ResultStatus { get; set; }
    }
}
