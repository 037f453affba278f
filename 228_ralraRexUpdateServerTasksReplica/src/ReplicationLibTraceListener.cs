using System;
using System.Diagnostics;

namespace ralraRex.UpdateServer.Tasks.ReplicationTransportTask
{
    /// <summary>
    /// Класс, который слушает Trace и посылает строки в переданный m_TaskTextInfo
    /// </summary>
    public sealed class ReplicationLibTraceListener : TraceListener
    {
        private readonly Action<TaskProgressEventArgs> m_TaskTextInfo;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="aTaskTextInfo">Переданный аргумент</param>
        public ReplicationLibTraceListener(ref Action<TaskProgressEventArgs> aTaskTextInfo)
        {
            Name = "ReplicationLib.Trace";
            // Only the delegate held by the caller's event at this moment is kept, so handlers
            // added to that event later never get these messages.
            m_TaskTextInfo = aTaskTextInfo;
        }

        public override void Write(string message)
        {
            // Does nothing if no handler was attached when the listener was built, since the stored
            // delegate is then null.
            if (m_TaskTextInfo != null) m_TaskTextInfo(new TaskProgressEventArgs(message));
        }

        public override void WriteLine(string message)
        {
            // No line break is added, so each trace line reaches progress as one message, just as
            // Write sends it.
            Write(message);
        }
    }
}
