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
    public class EfMessageBoxTracer : GTINMessageBoxTracerBase<IEfDisplayMessage>
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        private EfMessageBoxTracer(SynchronizationContext synchronizationContext, IWin32Window owner) : base(synchronizationContext, owner)
        {
        }


        /// <param name="synchronizationContext">Поток, в котором будет происходить отображение сообщения = главный поток</param>
        /// <param name="owner">Родительское окно = главное окно приложения</param>
        public static void Run(SynchronizationContext synchronizationContext, IWin32Window owner)
        {
            // Double-checked creation: the cheap check skips the lock once a listener exists, and
            // the check under the lock stops a second registration.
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

                EfMessageBoxTracer tracer = new EfMessageBoxTracer(synchronizationContext, owner);

                TracerHolder[0] = tracer;

                // The tracer is added to the global trace listeners only once per process; later
                // calls to Run with another owner have no effect.
                Trace.Listeners.Add(tracer);
            }
        }

        /// <summary>
        /// Tracer
        /// </summary>
        private static readonly EfMessageBoxTracer[] TracerHolder = new EfMessageBoxTracer[1];
    }
}
