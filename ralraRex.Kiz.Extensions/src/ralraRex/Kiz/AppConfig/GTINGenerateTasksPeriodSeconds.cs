namespace ralraRex.Kiz.AppConfig
{
    /// <summary>
    /// Период формирования заданий обмена, секунд.
    /// </summary>
    public class GTINGenerateTasksPeriodSeconds : ConfigSetting<int>
    {
        public GTINGenerateTasksPeriodSeconds()
            : base(60)
        {
        }
    }
}
