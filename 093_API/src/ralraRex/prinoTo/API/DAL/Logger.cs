using NLog;

namespace ralraRex.prinoTo.API.DAL
{
    /// <summary>
    /// Журнал сервиса: записи идут в NLog под именем "ralraRex.prinoTo.API", которое ловят правила NLog.config
    /// </summary>
    public static class Logger
    {
        private static readonly NLog.Logger Log = LogManager.GetLogger("ralraRex.prinoTo.API");

        public static void Info(string message)
        {
            Log.Info(message);
        }

        public static void Error(string message)
        {
            Log.Error(message);
        }

        public static void Error(System.Exception exception)
        {
            Log.Error(exception, exception.Message);
        }
    }
}
