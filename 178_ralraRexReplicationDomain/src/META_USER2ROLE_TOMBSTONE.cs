using ralraRex.Replication.Domain;
using System;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Таблица: META_USER2ROLE_TOMBSTONE. Экземпляр описывает запись [META_USER2ROLE_TOMBSTONE].
    /// </summary>
    public class META_USER2ROLE_TOMBSTONE : IBaseRepl2Entity
    {
        /// <summary>
        /// ид истории каждый раз новый, 
        /// в мастер таблицу попадает: 
        /// сначала выбирается тот ид, который записан в META_PRIV__DELETED_ID, если его нет выбирается символ подчеркивания
        /// ид присвоенный процемене удаления, записывается в эту таблицу, как отдельный первичный ключ,
        /// также потом записывается в Master-таблицу в соответсвующее поле 
        /// </summary>
        public Guid ID_META_USER2ROLE_GLOBAL { get; set; }
    }
}
