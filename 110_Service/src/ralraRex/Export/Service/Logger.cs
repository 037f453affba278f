/*
 * Static wrapper over the NLog logger named ExportServiceLogger. The logger is created lazily on
 * first use, and both overloads log at Error level with message text only.
 */
using NLog;

namespace ralraRex.Export.Service
{
    public static class Logger
    {
        private static NLog.Logger _logger;
        private static NLog.Logger Log => _logger ?? (_logger = LogManager.GetLogger("ExportServiceLogger"));

        public static void Error(System.Exception exception)
        {
           Log.Error(exception.Message);
        }

        public static void Error(string message)
        {
            Log.Error(message);
        }
    }
}
