namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Строка результата запроса: объект заданного типа (или словарь столбцов), ключ строки и ключ родителя.
    /// </summary>
    public class DataRowEntity
    {
        public DataRowEntity(object entity, string id, string parentId, int resultIndex)
        {
            Entity = entity;
            Id = id;
            ParentId = parentId;
            ResultIndex = resultIndex;
        }

        /// <summary>Объект строки.</summary>
        public object Entity { get; private set; }

        /// <summary>Ключ строки: столбец ID.</summary>
        public string Id { get; private set; }

        /// <summary>Ключ родительской строки: столбец ID_PARENT (PARENT_ID).</summary>
        public string ParentId { get; private set; }

        /// <summary>Номер набора результатов запроса.</summary>
        public int ResultIndex { get; private set; }
    }
}
