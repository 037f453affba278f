namespace ralraRex.EDM.Common.Models
{
    /// <summary>
    ///     Печатная форма пакета печати по умолчанию
    /// </summary>
    public class BatchPrinting
    {
        /// <summary>
        ///     Формат выгрузки (DATA_FORMAT пакета: pdf, xls ...)
        /// </summary>
        public string ReportFormat { get; set; }
        public string DllName { get; set; }
        public string DefaultParameters { get; set; }
    }
}
