using System;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Смена базы данных программы: подписчики узнают новую строку подключения (программа,
    /// например, перезапускается на новой базе).
    /// </summary>
    public static class ConnectionUtils
    {
        /// <summary>База данных программы сменилась; аргумент - новая строка подключения.</summary>
        public static event Action<string> ConnectionChangedEventHandler;

        /// <summary>Сообщает подписчикам, что программа перешла на базу connectionString.</summary>
        public static void OnConnectionChanged(string connectionString)
        {
            Action<string> handler = ConnectionChangedEventHandler;
            if (handler != null)
                handler(connectionString);
        }
    }
}
