/*
 * Runs the replication steps chosen in the settings against one shared transport wrapper, and
 * relays trace output as progress events while it runs. Execute first registers a trace listener
 * that forwards trace messages to the Progress handlers. It then runs import, export and delete in
 * that fixed order, each only if its flag is set, and removes the listener in a finally block. The
 * wrapper and its argument object are static, so all task instances in the process share them.
 */
using System;
using System.Diagnostics;
using ralraRex.Replication;
using ReplicationLib;
using ReplicationTransportLib;

namespace ralraRex.UpdateServer.Tasks.ReplicationTransportTask
{
    public class ReplicationTransportTask : ITask, IDisposable
    {
        private readonly IJobContext m_Context;
        private readonly ReplicationTransportSettings m_Settings;
        private TraceListener traceListener;
        private static readonly ReplicationManagerArg mRmArg = new ReplicationManagerArg();

        private static ReplicationTransportWrapper mRtw;
        /// <summary>
        /// The getter creates the wrapper from the shared argument object on first access and
        /// returns that same instance afterwards; the setter discards any assigned value.
        /// </summary>
        private static ReplicationTransportWrapper Rtw
        {
            get
            {
                if (mRtw == null)
                {
                    mRtw = new ReplicationTransportWrapper(mRmArg);
                }

                return mRtw;
            }
            set 
            {
            }
        }

        public event Action<TaskProgressEventArgs> Progress;

        public ReplicationTransportTask(IJobContext context, ReplicationTransportSettings settings)
        {
            m_Context = context;
            m_Settings = settings;
        }

        protected virtual void OnProgress(TaskProgressEventArgs e)
        {
            // Copying the event to a local first means a handler unsubscribed between the null
            // check and the call cannot leave a null delegate to invoke.
            Action<TaskProgressEventArgs> handler = Progress;
            if (handler != null) handler(e);
        }

        public void Execute()
        {
            try
            {
                // This must come before the steps so that trace output written during import,
                // export or delete reaches the Progress handlers.
                InitTask();

                // ReSharper disable once InvertIf
                if (m_Settings.IsImport)
                {
                    ReplicationUtils.WriteLog("Import() - начало");
                    Rtw.Import();
                    ReplicationUtils.WriteLog("Import() - конец");
                }

                // ReSharper disable once InvertIf
                if (m_Settings.IsExport)
                {
                    ReplicationUtils.WriteLog("Export() - начало");
                    Rtw.Export();
                    ReplicationUtils.WriteLog("Export() - конец");
                }

                // ReSharper disable once InvertIf
                if (m_Settings.IsDelete)
                {
                    ReplicationUtils.WriteLog("Delete() - начало");
                    Rtw.Delete();
                    ReplicationUtils.WriteLog("Delete() - конец");
                }
            }
            finally
            {
                // Running in finally removes the listener even when a step throws; otherwise it
                // would stay in the process-wide Trace.Listeners and keep forwarding later trace
                // output to this task's handlers.
                Dispose();
            }
        }

        private void InitTask()
        {
            // The listener stores the delegate value Progress holds at this moment, so handlers
            // subscribed after InitTask are not called for trace messages.
            traceListener = new ReplicationLibTraceListener(ref Progress);
            Trace.Listeners.Add(traceListener);

            ReplicationUtils.IsAddDateTimeToTog = false;
        }

        public void Dispose()
        {
            Trace.Listeners.Remove(traceListener);
        }
    }
}
