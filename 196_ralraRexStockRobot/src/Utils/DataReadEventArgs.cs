namespace ralraRex.StockRobot.Utils
{
    using System;

    /// <summary>
    /// Text read from the robot.
    /// </summary>
    public class DataReadEventArgs : EventArgs
    {
        public DataReadEventArgs(string data)
        {
            Data = data;
        }

        /// <summary>
        /// A ReadHandlerProc listener that handed the read on clears it, so the device skips it.
        /// </summary>
        public string Data { get; set; }
    }
}
