using System;

namespace ralraRex.BusinessObjects
{
    /// <summary>
    /// Настройка интернет-эквайринга (константа SettingInternetAquiring): время ожидания ответа
    /// в секундах, токен доступа и отказ от проверки сертификата сервера.
    /// </summary>
    [Serializable]
    public class SysOptionSettingInternetAquiring
    {
        public int Timeout { get; set; }

        public string Token { get; set; }

        public bool NotCheckSertificatesServer { get; set; }
    }
}
