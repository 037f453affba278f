/*
 * Static facade over one named NLog logger, so the rest of the code logs through Trace, Debug,
 * Info and Error without touching NLog directly.
 */
using NLog;
using System;

namespace ralraRex.AtolOnline.BusinessLogic
{
    public static class Logger
    {
        static NLog.Logger _logger;
        public static NLog.Logger Log
        {
            // _logger is never assigned in this class, so each access asks LogManager for the
            // logger named AtolOnlineLogger. NLog configuration decides where the output goes.
            get { return _logger ?? LogManager.GetLogger("AtolOnlineLogger"); }
        }

        public static void Error(Exception exception)
        {
            // Logs the exception's ToString, which includes its type, message and stack trace.
            Log.Error(exception.ToString());
        }

        public static void Error(string message)
        {
            Log.Error(message);
        }

        public static void Info(string message)
        {
            Log.Log(LogLevel.Info, message);
        }
        public static void Trace(string message)
        {
            Log.Trace(message);
        }
        public static void Debug(string message)
        {
            Log.Debug(message);
        }
    }
}
