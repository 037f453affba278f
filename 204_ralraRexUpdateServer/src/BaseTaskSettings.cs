using System;

namespace ralraRex.UpdateServer
{
    [Serializable]
    public abstract class BaseTaskSettings
    {
        /// <summary>
        /// The context is a live remoting reference and is left out of serialization; InitContext
        /// must be called again after a copy or clone.
        /// </summary>
        [NonSerialized]
        protected IJobContext Context;

        /// <summary>
        /// Задает контекст выполнения задачи.
        /// </summary>
        public void InitContext(IJobContext context)
        {
            Context = context;
        }

        /// <summary>
        /// Максимальная длина очереди выполнения задачи
        /// </summary>
        public virtual int MaxQueueLength
        {
            get { return 1; }
        }
    }
}
