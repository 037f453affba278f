using System;
namespace ralraRex.Replication.Sender
{
    /// <summary>
    /// Таблица с историей удалений [META_ROLE_TOMBSTONE].
    /// </summary>
    public class META_ROLE_TOMBSTONE : ralraRex.Replication.Domain.IBaseRepl2Entity
    {
        /// <summary>
        /// Ключ из удаленной записи
        /// </summary>
        public Guid ID_META_ROLE_GLOBAL { get; set; }
    }
}
