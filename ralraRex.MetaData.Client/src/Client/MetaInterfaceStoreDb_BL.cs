using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Server
{
    /// <summary>
    /// Интерфейсы пользователей в базе (таблица META_INTERFACE) для обмена и обновления: то же
    /// хранилище, что LocalMetaStore_BL, с записью без замены уже заведённого интерфейса.
    /// </summary>
    public class MetaInterfaceStoreDb_BL : LocalMetaStore_BL
    {
        /// <summary>
        /// Записывает объект; уже заведённый объект заменяется только при canUpdate. reload
        /// перечитывает таблицу перед проверкой. Возвращает, записан ли объект.
        /// </summary>
        public bool Save(MetaTypedObject metaObject, bool canUpdate, bool reload)
        {
            if (reload)
                Reset();
            if (!canUpdate && Load(metaObject.Id, metaObject.GetType()) != null)
                return false;
            Save(metaObject);
            return true;
        }
    }
}
