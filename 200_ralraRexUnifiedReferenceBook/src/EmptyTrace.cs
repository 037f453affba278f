/*
 * Silences tracing while it exists. The constructor saves and then removes every registered Trace
 * listener, and Dispose adds them back. Its own Write methods discard messages.
 */
using System.Diagnostics;



namespace ralraRex.UnifiedReferenceBook
{
    /// <summary>

    /// Глушилка записи в трейс панельки про выполняемые SQL-запросы

    /// </summary>

    public class EmptyTrace : TraceListener

    {

        private readonly TraceListener[] _listeners;



        public EmptyTrace()

        {

            _listeners = new TraceListener[Trace.Listeners.Count];

            int i = 0;

            foreach (TraceListener listener in Trace.Listeners)

                _listeners[i++] = listener;

            Trace.Listeners.Clear();

        }



        public override void Write(string message)

        {

            WriteLine(message);

        }



        public override void WriteLine(string message)

        {

        }



        protected override void Dispose(bool disposing)

        {

            // Listeners added between construction and disposal stay, and the saved ones are
            // appended after them.
            Trace.Listeners.AddRange(_listeners);

        }

    }
}
