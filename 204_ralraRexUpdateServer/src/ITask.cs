/*
 * Disposable unit of work, run by Execute, that reports progress through an event.
 */
using System;

namespace ralraRex.UpdateServer
{
    public interface ITask : IDisposable
    {
        void Execute();
        event Action<TaskProgressEventArgs> Progress;
    }
}
