/*
 * Exception for a locked document that keeps the user name it was given. It has no access
 * modifier, so only its own assembly can use it.
 */
using System;

namespace ralraRex.StockRobot.Common.Exceptions
{
    class DocumentLockedException : Exception
    {
        public string UserName { get; private set; }

        public DocumentLockedException(string userName)
        {
            UserName = userName;
        }
    }
}
