/*
 * Sends every replication message to two sinks at once, the program log through Logger and
 * System.Diagnostics.Trace, after one shared formatting step. The Show methods also open message
 * boxes for the user. The ToDb journal is created lazily on first read and then reused for the
 * rest of the process. The Show and Ask methods block the calling thread until the user answers,
 * so they belong in code that runs with a UI.
 */
using System;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ReplicationLib
{
    /// <summary>
    /// Журнал библиотеки репликации: строки идут в журнал программы (NLog через Logger) и в
    /// System.Diagnostics.Trace (его слушают транспорт и задачи сервера обновлений); журнал в
    /// базе данных - через ToDb. Сообщения с форматом принимают аргументы как string.Format.
    /// </summary>
    public static class ReplLog
    {
        /// <summary>
        /// Cached instance behind ToDb; it stays null until the property is first read.
        /// </summary>
        private static ReplLogToDb toDb;

        /// <summary>
        /// Журнал репликации в базе; настройки (срок хранения) читаются при первом обращении.
        /// </summary>
        public static ReplLogToDb ToDb
        {
            get
            {
                // The transport config, which holds the retention settings, is read here on first
                // access rather than when the class loads.
                if (toDb == null)
                    toDb = new ReplLogToDb(new ReplTransportConfig());
                return toDb;
            }
        }

        public static void CheckLogConfig()
        {
            Logger.CheckLogConfig("NLog.config");
        }

        public static void Trace(string message, params object[] args)
        {
            // Both sinks get the same formatted text. A message passed without args is written as
            // it stands, even if it contains braces.
            string text = Format(message, args);
            Logger.Trace(text);
            System.Diagnostics.Trace.WriteLine(text);
        }

        public static void Info(string message, params object[] args)
        {
            string text = Format(message, args);
            Logger.Info(text);
            System.Diagnostics.Trace.WriteLine(text);
        }

        public static void Warn(string message, params object[] args)
        {
            string text = Format(message, args);
            Logger.Warn(text);
            System.Diagnostics.Trace.WriteLine(text);
        }

        public static void Error(string message, params object[] args)
        {
            string text = Format(message, args);
            Logger.Error(text);
            System.Diagnostics.Trace.WriteLine(text);
        }

        public static void Exception(Exception ex)
        {
            Logger.Exception(ex);
            // Trace receives the full ToString, which includes the stack trace and inner
            // exceptions. What Logger records of ex is left to Logger.
            System.Diagnostics.Trace.WriteLine(ex.ToString());
        }

        public static void ShowInfo(string message)
        {
            Info(message);
            MessageBox.Show(message, "Репликация", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Сообщение, которое закрывается само через timeout миллисекунд.
        /// </summary>
        public static void ShowInfo(string message, int timeout)
        {
            Info(message);
            // The message is logged first, and the self-closing box is left to Logger.ShowInfo.
            Logger.ShowInfo(message, timeout);
        }

        public static void ShowError(string message)
        {
            Error(message);
            MessageBox.Show(message, "Репликация", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowError(Exception ex)
        {
            Exception(ex);
            // The box shows only ex.Message, while the full exception text goes to the logs
            // through Exception.
            MessageBox.Show(ex.Message, "Репликация", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult Ask(string message, params object[] args)
        {
            // Nothing is logged here; the caller gets back Yes or No.
            return MessageBox.Show(Format(message, args), "Репликация", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        private static string Format(string message, object[] args)
        {
            // A null message gives an empty string instead of throwing. When args are present,
            // string.Format throws FormatException if a placeholder index is past the end of args,
            // for example "{1}" with one argument.
            if (message == null)
                return string.Empty;
            return (args == null || args.Length == 0) ? message : string.Format(message, args);
        }
    }
}
