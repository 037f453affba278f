namespace ralraRex.Kiz.AppConfig
{
    /// <summary>
    /// Отпечаток сертификата подписи документов.
    /// </summary>
    public class GTINKzCert : ConfigSetting<string>
    {
        public GTINKzCert()
        {
        }
    }
}
