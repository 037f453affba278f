namespace ralraRex.Kiz.Presentations.TracePresentations
{
    using ralraRex.Kiz.Extensions.Traces;
    
    using System.Diagnostics;
    using System.Threading;
    using System.Windows.Forms;

    using ralraRex.Kiz.Presentations.BasePresentations;
    
    
    /// <summary>
    /// Служит для отображения информации и сообщений об ошибках в визуальном интерфейсе через MessageBox
    /// </summary>
    public class GTINMessageBoxTracer : GTINMessageBoxTracerBase<IGTINDisplayMessage>
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        private GTINMessageBoxTracer(SynchronizationContext synchronizationContext, IWin32Window owner) : base(synchronizationContext, owner)
        {
        }

        /// <param name="synchronizationContext">Поток, в котором будет происходить отображение сообщения = главный поток</param>
        /// <param name="owner">Родительское окно = главное окно приложения</param>
        public static void Run(SynchronizationContext synchronizationContext, IWin32Window owner)
        {
            // Double-checked creation: the check outside the lock is fast, and the check inside it
            // makes sure only one listener is registered.
            if (TracerHolder[0] != null)
            {
                return;
            }

            lock (TracerHolder)
            {
                if (TracerHolder[0] != null)
                {
                    return;
                }

                GTINMessageBoxTracer tracer = new GTINMessageBoxTracer(synchronizationContext, owner);

                TracerHolder[0] = tracer;

                // Only the first call registers the listener; its context and owner then stay
                // fixed for the whole process.
                Trace.Listeners.Add(tracer);
            }
        }

        /// <summary>
        /// Tracer
        /// </summary>
        private static readonly GTINMessageBoxTracer[] TracerHolder = new GTINMessageBoxTracer[1];
    }
}
