using System;

namespace ReplicationLib
{
    /// <summary>
    /// Прерывание репликации (например, обнаружена блокировка RDWH): поднимается сквозь все
    /// шаги обмена до того, кто запустил репликацию.
    /// </summary>
    public class AbortReplicationException : Exception
    {
        public AbortReplicationException(string message)
            : base(message)
        {
        }
    }
}
