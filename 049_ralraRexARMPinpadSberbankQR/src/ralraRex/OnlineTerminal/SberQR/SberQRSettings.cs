namespace ralraRex.OnlineTerminal.SberQR
{
    /// <summary>
    /// Настройки обмена с сервисом оплаты по QR-коду.
    /// </summary>
    public class SberQRSettings
    {
        /// <summary>
        /// Адрес сервиса; пути запросов задаются относительно него.
        /// </summary>
        public string RemoteUrl { get; set; }
    }
}
