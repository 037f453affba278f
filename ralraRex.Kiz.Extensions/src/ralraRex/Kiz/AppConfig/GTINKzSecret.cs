namespace ralraRex.Kiz.AppConfig
{
    /// <summary>
    /// Секретный код клиента (client_secret) в ГИС "Маркировка".
    /// </summary>
    public class GTINKzSecret : ConfigSetting<string>
    {
        public GTINKzSecret()
        {
        }
    }
}
