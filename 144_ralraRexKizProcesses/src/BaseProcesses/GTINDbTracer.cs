/*
 * Hooks into System.Diagnostics tracing so that any KizDocument passed to Trace.Write or
 * Trace.WriteLine is handed to GTINRepoSaveTask through Kz.Task.Execute. Run registers a single
 * listener instance, and plain string messages are dropped.
 */
using System.Diagnostics;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.BaseProcesses
{
    public class GTINDbTracer : TraceListener
    {
        #region Singleton

        /// <summary>
        /// One-slot array that holds the single instance and also serves as the lock object, so
        /// registration needs no separate field.
        /// </summary>
        private static readonly GTINDbTracer[] TracerHolder = new GTINDbTracer[1];

        private GTINDbTracer()
        {
        }

        public static void Run()
        {
            // The outer test skips locking once a listener is registered; the inner test stops a
            // thread that waited on the lock from adding a second listener.
            if (TracerHolder[0] == null)
            {
                lock (TracerHolder)
                {
                    if (TracerHolder[0] != null)
                    {
                        return;
                    }

                    GTINDbTracer tracer = new GTINDbTracer();

                    TracerHolder[0] = tracer;

                    Trace.Listeners.Add(tracer);
                }
            }
        }

        #endregion

        #region Override

        public override void Write(string message)
        {

        }

        public override void WriteLine(string message)
        {

        }

        public override void Write(object message)
        {
            WriteLine(message);
        }

        public override void WriteLine(object message)
        {
            // http://msdn.microsoft.com/en-us/library/system.diagnostics.tracelistener.writeline.aspx           

            KizDocument doc = message as KizDocument;

            if (doc != null)
            {
                Kz.Task.Execute<GTINRepoSaveTask>(doc);
            }
        }

        #endregion
    }
}
