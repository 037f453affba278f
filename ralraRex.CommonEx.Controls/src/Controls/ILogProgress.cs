using System;
using System.ComponentModel;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Длительная операция, которая сообщает о ходе строками журнала (Progress); Do выполняет её,
    /// e.Cancel просит остановиться.
    /// </summary>
    public interface ILogProgress
    {
        void Do(CancelEventArgs e);

        event EventHandler<LogProgressEventArgs> Progress;
    }

    /// <summary>
    /// Строка журнала хода операции.
    /// </summary>
    public class LogProgressEventArgs : EventArgs
    {
        public LogProgressEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}
