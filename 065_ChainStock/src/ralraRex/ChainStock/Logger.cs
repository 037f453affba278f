/*
 * Wraps one NLog logger behind two static error-logging methods; the logger is created on first
 * use and cached in a static field.
 */
using NLog;
using System;

namespace ralraRex.ChainStock
{
    public static class Logger
    {
        private static NLog.Logger _logger;

        private static NLog.Logger Log
        {
            get
            {
                return _logger ?? (_logger = LogManager.GetLogger("ChainStockServiceLogger"));
            }
        }

        /// <summary>
        /// Only the exception's message is logged, so its stack trace is not recorded.
        /// </summary>
        public static void Error(Exception exception)
        {
            Log.Error(exception.Message);
        }

        public static void Error(string message)
        {
            Log.Error(message);
        }
    }
}
