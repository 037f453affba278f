/*
 * Routes System.Diagnostics.Trace output into NLog. Run registers a single listener in the
 * process-wide Trace.Listeners collection, and from then on every Trace call passes through the
 * overrides below. Wait flushes NLog so that buffered entries reach their targets, for example
 * before the process exits.
 */
using System.Diagnostics;
using NLog;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Kiz.Extensions.Traces
{
    /// <summary>
    /// Передача сообщений System.Diagnostics.Trace в журнал NLog ("ralraRex.Kiz"): ошибки и исключения -
    /// уровнем Error, прочее - Info.
    /// </summary>
    public class GTINNlogTracer : TraceListener
    {
        /// <summary>
        /// The one-element array is both the lock object and the slot for the single instance. The
        /// private constructor leaves Run as the only way to create it.
        /// </summary>
        static readonly GTINNlogTracer[] TracerHolder = new GTINNlogTracer[1];
        static readonly Logger Logger = LogManager.GetLogger("ralraRex.Kiz");

        GTINNlogTracer()
        {
        }

        /// <summary>Подключить журнал (повторный вызов ничего не делает).</summary>
        public static void Run()
        {
            lock (TracerHolder)
            {
                // Without this check, a second Run would add a second listener and every message
                // would be logged twice.
                if (TracerHolder[0] != null)
                    return;

                TracerHolder[0] = new GTINNlogTracer();
                Trace.Listeners.Add(TracerHolder[0]);
            }
        }

        /// <summary>Дождаться записи накопленных сообщений.</summary>
        public static void Wait()
        {
            LogManager.Flush();
        }

        public override void Write(string message)
        {
            Logger.Info(message);
        }

        public override void WriteLine(string message)
        {
            Logger.Info(message);
        }

        public override void Write(object message)
        {
            // Delegates so that objects passed to Write get the same exception and fault handling
            // as WriteLine.
            WriteLine(message);
        }

        public override void WriteLine(object message)
        {
            var exception = message as System.Exception;
            if (exception != null)
            {
                Logger.Error(exception, GTINUtils.ToError(exception));
                return;
            }

            if (message is GTINFault)
            {
                Logger.Error(message.ToString());
                return;
            }

            // A null message becomes an empty Info entry.
            Logger.Info(message == null ? string.Empty : message.ToString());
        }
    }
}
