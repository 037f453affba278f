namespace ralraRex.Kiz.AppConfig
{
    /// <summary>
    /// Сравнение имени узла при прослушивании (значение HostNameComparisonMode).
    /// </summary>
    public class GTINEfHostNameComparisonMode : ConfigSetting<int>
    {
        public GTINEfHostNameComparisonMode()
            : base(0)
        {
        }
    }
}
