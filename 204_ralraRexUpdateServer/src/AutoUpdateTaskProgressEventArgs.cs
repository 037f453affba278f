/*
 * Progress message type for automatic update tasks. Both constructors pass their arguments
 * unchanged to TaskProgressEventArgs and add no state of their own.
 */
namespace ralraRex.UpdateServer
{
    /// <summary>
    /// Информация о состоянии выполнения задачи AutoUpdateTask
    /// </summary>
    public class AutoUpdateTaskProgressEventArgs : TaskProgressEventArgs
    {
        public AutoUpdateTaskProgressEventArgs(string message)
            : base(message)
        {
        }

        public AutoUpdateTaskProgressEventArgs(string format, params object[] args)
            : base(format, args)
        {
        }
    }
}
