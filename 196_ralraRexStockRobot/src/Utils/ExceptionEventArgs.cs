namespace ralraRex.StockRobot.Utils
{
    using System;

    /// <summary>
    /// A failed connect or write.
    /// </summary>
    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }
}
