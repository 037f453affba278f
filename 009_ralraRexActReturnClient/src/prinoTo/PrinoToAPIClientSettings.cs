namespace ralraRex.prinoTo.API.Client
{
    /// <summary>
    /// Адрес веб-сервиса prinoTo API, имя пользователя и прокси, через которые к нему обращается клиент.
    /// </summary>
    public class PrinoToAPIClientSettings
    {
        /// <summary>Адрес сервиса (например http://host:port/).</summary>
        public string Host { get; set; }

        /// <summary>Имя пользователя сервиса; пароль передаётся клиенту отдельно.</summary>
        public string Login { get; set; }

        public bool UseProxy { get; set; }

        public string ProxyHost { get; set; }

        public int ProxyPort { get; set; }

        public string ProxyUser { get; set; }

        public string ProxyUserPassword { get; set; }
    }
}
