/*
 * Trace listener that forwards each trace message as a progress event after trimming it and
 * stripping a leading date stamp, then a leading time stamp.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace ralraRex.UpdateServer.Tasks.EsExchangeTask
{
    internal class EsExecTraceListener : TraceListener
    {
        private readonly Action<TaskProgressEventArgs> mAction;
        private readonly string DateReg = @"([0-9]|0[0-9]|1[0-9]|2[0-9]|3[0-1])[-./]([1-9]|0[1-9]|1[0-2])[-./]((19|20)\d\d)";
        private readonly string TimeReg = @"([0-9]|0[0-9]|1[0-9]|2[0-3]):([0-9]|[0-5][0-9]):([0-9]|[0-5][0-9])\W";
        /// <summary>
        /// The delegate value is copied here, so handlers subscribed to the source event after
        /// construction are not called. A null delegate makes Write do nothing.
        /// </summary>
        public EsExecTraceListener(ref Action<TaskProgressEventArgs> aAction)
        {
            Name = "EsExecTraceListener.Trace";
            mAction = aAction;
        }

        public override void WriteLine(string message)
        {
            Write(message);
        }

        public override void Write(string message)
        {
            if (mAction != null)
                mAction(new TaskProgressEventArgs(ExtractDateTimeFromMessage(message)));
        }

        /// <summary>
        /// The date is removed before the time, so "10:15:30 Done" becomes "Done". The time goes
        /// only when a non-word character follows the seconds, and that character goes with it.
        /// </summary>
        private string ExtractDateTimeFromMessage(string message)
        {
            message = Regex.Replace(message.Trim(), "^" + DateReg, "", RegexOptions.None);
            message = Regex.Replace(message.Trim(), "^" + TimeReg, "", RegexOptions.None);
            return message.Trim();
        }
    }
}
