using System;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Сообщение о ходе операции (для окна ожидания и журнала).
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}
