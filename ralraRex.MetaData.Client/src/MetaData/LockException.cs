/*
 * Exception that records who holds a lock: the lock type, object, user, host and time. The user,
 * host and time also go into the message.
 */
using System;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Объект заблокирован другим пользователем (или другим окном).
    /// </summary>
    [Serializable]
    public class LockException : Exception
    {
        /// <summary>
        /// The message shows the date as day.month.year hours:minutes.
        /// </summary>
        public LockException(string lockType, string objectId, string userName, string hostName, DateTime lockDate)
            : base(string.Format("Объект заблокирован пользователем {0} (компьютер {1}) {2:dd.MM.yyyy HH:mm}", userName, hostName, lockDate))
        {
            LockType = lockType;
            ObjectId = objectId;
            UserName = userName;
            HostName = hostName;
            LockDate = lockDate;
        }

        /// <summary>
        /// Constructor for runtime serialization; passes info and context to the base class.
        /// </summary>
        protected LockException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>Вид блокировки (например, INV_BLOCK).</summary>
        public string LockType { get; private set; }

        /// <summary>
        /// The object identifier as text, as MetaBindableLock stores it.
        /// </summary>
        public string ObjectId { get; private set; }

        /// <summary>Кто держит блокировку.</summary>
        public string UserName { get; private set; }

        public string HostName { get; private set; }

        public DateTime LockDate { get; private set; }
    }
}
