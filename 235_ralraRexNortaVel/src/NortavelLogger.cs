/*
 * A static helper that sends messages at error, info, trace and debug level to the NLog logger
 * named "NortaVelLogger". Every method only logs, except Exception, which logs and then throws.
 */
using System;
using NLog;

namespace ralraRex.NortaVel
{
    /// <summary>
    /// All calls go to the NLog logger named "NortaVelLogger"; it is looked up again on every
    /// access.
    /// </summary>
    static class NortaVelLogger
    {
        public static NLog.Logger Log { get { return LogManager.GetLogger("NortaVelLogger"); } }

        public static void Error(Exception exception)
        {
            // Logs the exception's ToString text as a plain message, whereas the ErrorException
            // overloads pass the exception object itself to NLog.
            Log.Error(exception.ToString());
        }

        public static void Error(string message)
        {
            Log.Error(message);
        }

        public static void ErrorException(Exception exception)
        {
            Log.Error<Exception>(exception);
        }

        public static void Exception(Exception ex)
        {
            // Logs at Info level, not Error, then rethrows the same exception, so this call never
            // returns normally.
            Log.Info(ex, "Ошибка:");
            throw ex;
        }

        public static void InfoException(Exception exception)
        {
            // Uses a fixed message prefix. The overload below lets the caller choose the message.
            Log.Info(exception, "Ошибка:");
        }

        public static void InfoException(string message, Exception exception)
        {
            Log.Info(exception, message);
        }

        public static void Info(string message)
        {
            Log.Log(NLog.LogLevel.Info, message);
        }

        public static void Trace(string message)
        {
            Log.Trace(message);
        }

        public static void Debug(string message)
        {
            Log.Debug(message);
        }

        public static void ErrorException(string message, Exception exception)
        {
            // Passes the exception object together with the caller's message at error level.
            Log.Error(exception, message);
        }

    }
}
