namespace ralraRex.SmartBarCodeScan.Core
{
    /// <summary>
    /// Настройки формы сканирования, сохраняемые в XML-файле между запусками: сценарий и признак
    /// печати этикеток, раскрытие строк, свёрнутая консоль и раскладка таблицы (base64).
    /// </summary>
    public class Settings
    {
        public string SmartScanPrintScenarioId { get; set; }

        public bool SmartScanPrintLabel { get; set; }

        public bool SmartScanExpandRows { get; set; }

        public bool SmartScanConsoleCollapse { get; set; }

        public string GridItemsLayout { get; set; }
    }
}
