/*
 * Event data that carries a single text message for logging.
 */
using System;

namespace ralraRex.Scales.UI
{
    public class LogMessageEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}
