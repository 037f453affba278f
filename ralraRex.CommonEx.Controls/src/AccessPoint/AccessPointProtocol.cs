namespace ralraRex.CommonEx.AccessPoint
{
    /// <summary>
    /// Протокол точки доступа (ACCESS_POINT.ACTIVE_PROTOCOL).
    /// </summary>
    public enum AccessPointProtocol
    {
        /// <summary>Протокол не задан.</summary>
        NULL = 0,

        /// <summary>Каталог на диске или в сети.</summary>
        FILE = 1,
        LOCAL = FILE,

        FTP = 2,

        HTTP = 3,

        /// <summary>Отправка почтой (SMTP).</summary>
        SMTP = 4,
        Mail = SMTP
    }
}
