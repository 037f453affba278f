/*
 * Event arguments that carry one ErrorMessage to show to the user.
 */
using System;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Оповещение для пользователя.
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(ErrorMessage value)
        {
            Value = value;
        }

        public ErrorMessage Value { get; private set; }
    }
}
