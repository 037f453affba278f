namespace ralraRex.Kiz.AppConfig
{
    /// <summary>
    /// Адрес API ГИС "Маркировка".
    /// </summary>
    public class GTINKzHost : ConfigSetting<string>
    {
        public GTINKzHost()
        {
        }
    }
}
