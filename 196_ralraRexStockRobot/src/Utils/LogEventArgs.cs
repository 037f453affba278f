namespace ralraRex.StockRobot.Utils
{
    using System;

    /// <summary>
    /// A line of the robot exchange log.
    /// </summary>
    public class LogEventArgs : EventArgs
    {
        public LogEventArgs(LogType type, string text)
        {
            Type = type;
            Text = text;
        }

        public LogType Type { get; private set; }

        public string Text { get; private set; }
    }
}
