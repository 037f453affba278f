namespace ralraRex.StockRobot.Utils
{
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// The robot's own exchange log: every line sent to and received from a robot, its errors and
    /// notes, written to a daily file StockRobot_yyyyMMdd.log beside the program.
    /// </summary>
    public sealed class Logger
    {
        private static readonly Logger _instance = new Logger();

        private readonly object _sync = new object();

        private Logger()
        {
            LogDirectory = AppDomain.CurrentDomain.BaseDirectory;
        }

        public static Logger Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The folder of the log files.
        /// </summary>
        public string LogDirectory { get; set; }

        /// <summary>
        /// Raised for each line written, e.g. for a protocol window.
        /// </summary>
        public event EventHandler<LogEventArgs> Added;

        /// <summary>
        /// The program's log (MetaData.Core's), for the serializers' traces and errors.
        /// </summary>
        public static void Trace(string message, params object[] args)
        {
            MetaData.Core.Logger.Trace(message, args);
        }

        public static void Debug(string message, params object[] args)
        {
            MetaData.Core.Logger.Debug(message, args);
        }

        public static void Error(string message, params object[] args)
        {
            MetaData.Core.Logger.Error(message, args);
        }

        public static void ErrorException(string message, Exception ex)
        {
            MetaData.Core.Logger.ErrorException(message, ex);
        }

        public void Add(LogType type, string text)
        {
            var line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1}: {2}", DateTime.Now, type, text);
            try
            {
                lock (_sync)
                {
                    var path = Path.Combine(LogDirectory, string.Format("StockRobot_{0:yyyyMMdd}.log", DateTime.Now));
                    File.AppendAllText(path, line + Environment.NewLine, Encoding.UTF8);
                }
            }
            catch (IOException)
            {
                // a log that can't be written must not stop the exchange with the robot
            }
            catch (UnauthorizedAccessException)
            {
            }

            var handler = Added;
            if (handler != null)
            {
                handler(this, new LogEventArgs(type, text));
            }
        }
    }
}
