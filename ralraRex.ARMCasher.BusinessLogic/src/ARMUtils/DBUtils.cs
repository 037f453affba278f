using ralraRex.CommonEx;

namespace ralraRex.ARMUtils
{
    /// <summary>
    /// Связь рабочего места с сервером: IsOnline — сервер доступен (работа с серверной БД),
    /// IsOffline — касса работает по локальной БД.
    /// </summary>
    public static class DBUtils
    {
        public static bool IsOnline
        {
            get { return MultiServerBL.OnlineState == OnlineState.Online; }
        }

        public static bool IsOffline
        {
            get { return !IsOnline; }
        }

        /// <summary>Строка подключения к серверной БД.</summary>
        public static string ConnectionString
        {
            get { return MultiServerBL.ServerConnectionString; }
        }
    }
}
