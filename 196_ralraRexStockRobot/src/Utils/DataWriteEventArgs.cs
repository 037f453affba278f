/*
 * Arguments of the DataWritted event: the text that was written, plus the stream of the write,
 * which is internal so that only this assembly sets and reads it.
 */
namespace ralraRex.StockRobot.Utils
{
    using System;
    using System.Net.Sockets;

    /// <summary>
    /// Text written to the robot.
    /// </summary>
    public class DataWriteEventArgs : EventArgs
    {
        internal DataWriteEventArgs(string data, NetworkStream stream)
        {
            Data = data;
            Stream = stream;
        }

        public string Data { get; private set; }

        internal NetworkStream Stream { get; private set; }
    }
}
