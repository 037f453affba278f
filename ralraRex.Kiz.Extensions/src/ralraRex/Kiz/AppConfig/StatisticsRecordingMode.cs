namespace ralraRex.Kiz.AppConfig
{
    /// <summary>
    /// Запись статистики обмена: database, file или none.
    /// </summary>
    public class StatisticsRecordingMode : ConfigSetting<string>
    {
        public StatisticsRecordingMode()
            : base("none")
        {
        }
    }
}
