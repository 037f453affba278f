namespace ralraRex.Kiz.Presentations.TracePresentations
{
    using ralraRex.Kiz.Extensions.Traces;
    
    using System;
    using System.Diagnostics;
    using System.Threading;
    using System.Windows.Forms;
    
    
    /// <summary>
    /// Служит для формирования сообщений об информации и ошибках в визуальном интерфейсе через MessageBox
    /// </summary> 
    /// <typeparam name="T">Элемент сообщения для обработки</typeparam>
    public abstract class GTINMessageBoxTracerBase<T> : TraceListener
    {
        /// <summary>
        /// Поток, в котором будет происходить отображение сообщения
        /// </summary>
        private readonly SynchronizationContext _synchronizationContext;

        /// <summary>
        /// Родительское окно
        /// </summary>
        private readonly IWin32Window _owner;


        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="synchronizationContext">Поток, в котором будет происходить отображение сообщения</param>
        /// <param name="owner">Родительское окно</param>
        protected GTINMessageBoxTracerBase(SynchronizationContext synchronizationContext, IWin32Window owner)
        {
            this._synchronizationContext = synchronizationContext;

            this._owner = owner;
        }


        /// <summary>
        /// When overridden in a derived class, writes the specified message to the listener you create in the derived class.
        /// </summary>
        public override void Write(string message)
        {
        }


        /// <summary>
        /// When overridden in a derived class, writes the specified message to the listener you create in the derived class, followed by a line terminator.
        /// </summary>
        public override void WriteLine(string message)
        {
        }


        /// <summary>
        /// When overridden in a derived class, writes the specified message to the listener you create in the derived class.
        /// </summary>
        public override void Write(object message)
        {
            // Object writes all go through WriteLine(object), so Write and WriteLine behave the
            // same.
            this.WriteLine(message);
        }

        /// <summary>
        /// When overridden in a derived class, writes the value of the object's <see cref="M:System.Object.ToString"/> method to the listener you create in the derived class.
        /// </summary>
        public override void WriteLine(object message)
        {
            // Post runs asynchronously, so trace calls from worker threads never block; the
            // message box is shown on the thread behind the context. A null context would throw
            // here.
            this._synchronizationContext.Post(this.PostCallBack, message);
        }


        /// <summary>
        /// Отображение сообщения
        /// </summary>
        private void PostCallBack(object message)
        {
            // Only messages of this tracer's type T are shown; string traces and other objects are
            // dropped quietly.
            if (!(message is T))
            {
                return;
            }


            // A GTINInfo is shown as information and a GTINFault as an error; blank text shows no
            // box.
            GTINInfo info = message as GTINInfo;
            
            if (info != null)
            {
                string text = info.Text;
                
                if (!string.IsNullOrWhiteSpace(text))
                {
                    MessageBox.Show(this._owner, text, @"Сообщение", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                return;
            }


            GTINFault fault = message as GTINFault;

            if (fault != null)
            {
                string text = fault.Text;

                if (!string.IsNullOrWhiteSpace(text))
                {
                    MessageBox.Show(this._owner, text, @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}
