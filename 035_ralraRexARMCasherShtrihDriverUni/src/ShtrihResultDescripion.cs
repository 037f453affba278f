namespace ralraRex.ARMCasher.ShtrihDriverUnified
{
    /// <summary>
    /// Результат выполнения команды ККТ: код ошибки и его описание.
    /// </summary>
    public class ShtrihResultDescripion
    {
        /// <summary>
        /// Код ошибки (0 — команда выполнена)
        /// </summary>
        public int ResultCode { get; set; }

        /// <summary>
        /// Описание ошибки
        /// </summary>
        public string Description { get; set; }
    }
}
