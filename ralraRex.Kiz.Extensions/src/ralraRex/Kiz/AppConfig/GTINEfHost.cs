namespace ralraRex.Kiz.AppConfig
{
    /// <summary>
    /// Адрес сервиса eF (KIZAPI).
    /// </summary>
    public class GTINEfHost : ConfigSetting<string>
    {
        public GTINEfHost()
        {
        }
    }
}
