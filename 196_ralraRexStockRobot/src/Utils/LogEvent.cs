/*
 * Defines the log entry kinds and the progress delegate, which passes the reporting IDevice
 * together with its ProgressEventArgs.
 */
namespace ralraRex.StockRobot.Utils
{
    using System;
    using ralraRex.StockRobot.Common.Interfaces;

    [Serializable]
    public enum LogType
    {
        Sent = 1,

        Received = 2,

        Info = 3,

        Error = 4,

        Information = Info // синоним
    }

    public delegate void ProgressEventHandler(IDevice sender, ProgressEventArgs e);

}
