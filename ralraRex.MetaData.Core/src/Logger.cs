/*
 * Static front over one named NLog logger, plus message boxes for the user. CheckLogConfig sets up
 * NLog before writing starts; RegisterTarget must run before it for any custom target named in the
 * file. The write methods pass text through Format to that logger. The Show and Ask methods log
 * the text where the code does so, then display a box with a fixed caption.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Журнал программы (NLog) и сообщения пользователю. Сообщения с форматом принимают
    /// аргументы как string.Format.
    /// </summary>
    public static class Logger
    {
        private const string LOGGER_NAME = "ralraRex";
        private const string CAPTION = "ralraRex";

        /// <summary>
        /// Resolved by the fixed name on every call, so any configuration rule matching that name
        /// covers every method here.
        /// </summary>
        private static NLog.Logger Log
        {
            get { return LogManager.GetLogger(LOGGER_NAME); }
        }

        #region Настройка

        /// <summary>
        /// Загружает настройку журнала из файла в папке программы. Если файла нет, журнал
        /// пишется в папку Logs программы по файлу на день.
        /// </summary>
        public static void CheckLogConfig(string configFile)
        {
            // A rooted path is used as is; a relative one goes through Utils.AppDir.
            string path = Path.IsPathRooted(configFile) ? configFile : Utils.AppDir(configFile);
            if (File.Exists(path))
            {
                // A found file replaces the whole configuration, and the fallback below is
                // skipped.
                LogManager.Configuration = new XmlLoggingConfiguration(path);
                return;
            }
            LoggingConfiguration config = new LoggingConfiguration();
            FileTarget file = new FileTarget("file");
            // ${shortdate} is rendered on each write, so a new file starts each day.
            file.FileName = Path.Combine(Utils.AppDir("Logs"), "${shortdate}.log");
            file.Layout = "${longdate} ${level:uppercase=true} ${message} ${exception:format=tostring}";
            file.Encoding = System.Text.Encoding.UTF8;
            config.AddTarget(file);
            // Only Info through Fatal are written: under this fallback, Trace and Debug calls
            // write nothing.
            config.AddRule(LogLevel.Info, LogLevel.Fatal, file);
            LogManager.Configuration = config;
        }

        /// <summary>
        /// Регистрирует тип цели журнала под именем, которое используется в файле настройки.
        /// </summary>
        public static void RegisterTarget(string name, Type targetType)
        {
            // Register before CheckLogConfig loads a file that names this target, since the file's
            // targets are resolved when it is loaded.
            ConfigurationItemFactory.Default.Targets.RegisterDefinition(name, targetType);
        }

        #endregion

        #region Запись в журнал

        public static void Trace(string message, params object[] args)
        {
            Log.Trace(Format(message, args));
        }

        public static void Debug(string message, params object[] args)
        {
            Log.Debug(Format(message, args));
        }

        public static void Info(string message, params object[] args)
        {
            Log.Info(Format(message, args));
        }

        public static void Info(Exception ex)
        {
            // The exception's own message becomes the log text, and the full details go through
            // the exception argument.
            Log.Info(ex, ex.Message);
        }

        public static void Warn(string message, params object[] args)
        {
            Log.Warn(Format(message, args));
        }

        public static void Error(string message, params object[] args)
        {
            Log.Error(Format(message, args));
        }

        public static void Error(Exception ex)
        {
            Log.Error(ex, ex.Message);
        }

        /// <summary>
        /// Сообщение в журнал как есть (без форматирования).
        /// </summary>
        public static void LogMessage(string message)
        {
            // Same level as Info, but the text never goes through string.Format.
            Log.Info(message);
        }

        /// <summary>
        /// Ошибка с полным текстом исключения.
        /// </summary>
        public static void Exception(Exception ex)
        {
            Log.Error(ex, ex.Message);
        }

        public static void ErrorException(Exception ex)
        {
            Log.Error(ex, ex.Message);
        }

        public static void ErrorException(string message, Exception ex)
        {
            Log.Error(ex, message);
        }

        /// <summary>
        /// Исключение, которое не прерывает работу (например, отказ внешней службы).
        /// </summary>
        public static void InfoException(Exception ex)
        {
            Log.Info(ex, ex.Message);
        }

        #endregion

        #region Сообщения пользователю

        public static void ShowInfo(string message, params object[] args)
        {
            // Logged before the box opens, so the entry exists while the box is still waiting for
            // the user.
            string text = Format(message, args);
            Log.Info(text);
            MessageBox.Show(text, CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Сообщение с подробностями (например, текстом ошибки) ниже основного текста.
        /// </summary>
        public static void ShowInfo(string message, string details)
        {
            Log.Info(message + Environment.NewLine + details);
            // The log gets one line break between message and details; the box gets a blank line
            // between them.
            MessageBox.Show(message + Environment.NewLine + Environment.NewLine + details, CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowInfo(string message, Exception ex)
        {
            // Logged at Error level with the full exception, while the box shows only the
            // exception's message.
            Log.Error(ex, message);
            MessageBox.Show(message + Environment.NewLine + Environment.NewLine + ex.Message, CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Сообщение, которое закрывается само через timeout миллисекунд.
        /// </summary>
        public static void ShowInfo(string message, int timeout)
        {
            ShowMessage(message, timeout, MessageBoxIcon.Information);
        }

        public static void ShowError(string message)
        {
            Log.Error(message);
            MessageBox.Show(message, CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowError(Exception ex)
        {
            Log.Error(ex, ex.Message);
            MessageBox.Show(ex.Message, CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Сообщение, которое закрывается само через timeout миллисекунд (или по нажатию).
        /// </summary>
        public static void ShowMessage(string message, int timeout, MessageBoxIcon icon)
        {
            Log.Info(message);
            // Shown modally; the form is disposed when the dialog returns, whether by timeout or
            // by the user.
            using (TimedMessageForm form = new TimedMessageForm(CAPTION, message, icon, timeout))
            {
                form.ShowDialog();
            }
        }

        public static DialogResult ShowMessage(string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // Unlike the other Show methods, this one writes nothing to the log.
            return MessageBox.Show(message, CAPTION, buttons, icon);
        }

        /// <summary>
        /// Вопрос «Да/Нет».
        /// </summary>
        public static DialogResult Ask(string message, params object[] args)
        {
            // Not logged. The result is DialogResult.Yes or DialogResult.No.
            return MessageBox.Show(Format(message, args), CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        #endregion

        private static string Format(string message, object[] args)
        {
            // With no arguments the message is returned untouched, so text like "{0}" is kept.
            // With arguments, string.Format throws FormatException if a placeholder has no
            // matching argument or the braces are unbalanced. Example: ("Saved {0} rows", 3) gives
            // "Saved 3 rows".
            if (args == null || args.Length == 0 || message == null)
                return message;
            return string.Format(message, args);
        }
    }
}
