using System;
using System.Diagnostics;
using NLog;
using NLog.Config;

namespace ralraRex.ARMCommon.Log
{
    /// <summary>
    /// Журнал рабочего места кассира. Пишет через NLog в логгер "ARM" (цели и уровни задаются в
    /// NLog.config программы). Замеры времени: StartWatch запускает секундомер, WriteTimeStamp
    /// пишет прошедшее время с подписью и перезапускает его (и в журнал чеков "ARMCheque", когда он
    /// включён EnableChequeLog); ClearTimeStampLog останавливает замер.
    /// </summary>
    public static class ARMLogger
    {
        private static readonly Logger Log = LogManager.GetLogger("ARM");
        private static readonly Logger ChequeLog = LogManager.GetLogger("ARMCheque");

        [ThreadStatic]
        private static Stopwatch _watch;

        /// <summary>
        /// Писать замеры времени печати чека в отдельный журнал "ARMCheque".
        /// </summary>
        public static bool EnableChequeLog { get; set; }

        public static void Trace(string message)
        {
            Log.Trace(message);
        }

        public static void Trace(string format, params object[] args)
        {
            Log.Trace(Format(format, args));
        }

        public static void Debug(string message)
        {
            Log.Debug(message);
        }

        public static void Debug(string format, params object[] args)
        {
            Log.Debug(Format(format, args));
        }

        public static void Info(string message)
        {
            Log.Info(message);
        }

        public static void Info(string format, params object[] args)
        {
            Log.Info(Format(format, args));
        }

        /// <summary>
        /// Запись журнала операций (например, USER_LOG): объект передаётся целям NLog свойством
        /// события LogRecordProperty (его сохраняет цель журнала операций), текстом события
        /// служит ToString().
        /// </summary>
        public static void Info(object logRecord)
        {
            if (logRecord == null)
                return;
            LogEventInfo info = new LogEventInfo(LogLevel.Info, Log.Name, logRecord.ToString());
            info.Properties[LogRecordProperty] = logRecord;
            Log.Log(info);
        }

        /// <summary>Свойство события NLog с записью журнала операций.</summary>
        public const string LogRecordProperty = "LogRecord";

        public static void Error(string message)
        {
            Log.Error(message);
        }

        public static void Error(string format, params object[] args)
        {
            Log.Error(Format(format, args));
        }

        public static void Error(Exception exception)
        {
            Log.Error(exception, exception?.Message);
        }

        /// <summary>
        /// Сообщение уровня Info (так пишутся сообщения драйверов устройств).
        /// </summary>
        public static void LogMessage(string message)
        {
            Log.Info(message);
        }

        public static void ErrorException(string message, Exception exception)
        {
            Log.Error(exception, message);
        }

        public static void InfoException(Exception exception)
        {
            Log.Info(exception, exception?.Message);
        }

        public static void InfoException(string message, Exception exception)
        {
            Log.Info(exception, message);
        }

        /// <summary>
        /// Регистрирует тип цели NLog под именем, по которому на неё ссылается NLog.config.
        /// </summary>
        public static void RegisterTarget(string name, Type targetType)
        {
            ConfigurationItemFactory.Default.Targets.RegisterDefinition(name, targetType);
        }

        public static void StartWatch()
        {
            if (_watch == null)
                _watch = new Stopwatch();
            _watch.Restart();
        }

        /// <summary>
        /// Пишет время, прошедшее с StartWatch (или с предыдущего замера), и начинает новый замер.
        /// Без запущенного секундомера ничего не пишет.
        /// </summary>
        public static void WriteTimeStamp(string operation)
        {
            if (_watch == null || !_watch.IsRunning)
                return;

            string line = string.Format("{0} [Затраченное время = {1} мс]", operation, _watch.ElapsedMilliseconds);
            Log.Trace(line);
            if (EnableChequeLog)
                ChequeLog.Info(line);
            _watch.Restart();
        }

        public static void ClearTimeStampLog()
        {
            if (_watch != null)
                _watch.Reset();
        }

        private static string Format(string format, object[] args)
        {
            if (args == null || args.Length == 0)
                return format;
            try
            {
                return string.Format(format, args);
            }
            catch (FormatException)
            {
                // Текст с фигурными скобками (XML, JSON) пишется как есть, с аргументами после него.
                return format + " " + string.Join(", ", args);
            }
        }
    }
}
