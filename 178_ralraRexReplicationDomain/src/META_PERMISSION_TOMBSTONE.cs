using ralraRex.Replication.Domain;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Таблица: META_PERMISSION_TOMBSTONE. Экземпляр описывает запись [META_PERMISSION_TOMBSTONE].
    /// </summary>
    public class META_PERMISSION_TOMBSTONE : IBaseRepl2Entity
    {
        //ид истории каждый раз новый, 
        //в мастер таблицу попадает: 
        //сначала выбирается тот ид, который записан в META_PRIV__DELETED_ID, если его нет выбирается символ подчеркивания
        //ид присвоенный процемене удаления, записывается в эту таблицу, как отдельный первичный ключ,
        //также потом записывается в Master-таблицу в соответсвующее поле 
        public string ID_PERMISSION { get; set; }
    }
}
