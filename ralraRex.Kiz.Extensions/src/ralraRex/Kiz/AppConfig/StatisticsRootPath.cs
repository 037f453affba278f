namespace ralraRex.Kiz.AppConfig
{
    /// <summary>
    /// Папка файлов статистики обмена.
    /// </summary>
    public class StatisticsRootPath : ConfigSetting<string>
    {
        public StatisticsRootPath()
        {
        }
    }
}
