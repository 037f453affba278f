namespace ralraRex.Kiz.AppConfig
{
    /// <summary>
    /// Отпечаток сертификата клиента сервиса eF.
    /// </summary>
    public class GTINEfCert : ConfigSetting<string>
    {
        public GTINEfCert()
        {
        }
    }
}
