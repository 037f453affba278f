namespace ralraRex.QueryExecutor
{
    /// <summary>
    /// Описывает элемент дерева
    /// </summary>
    public interface INodeObject
    {
        /// <summary>
        /// Возвращает идентификатор
        /// </summary>
        object Id { get; }
        /// <summary>
        /// Возвращает и устанавливает идентификатор родителя
        /// </summary>
        object ParentId { get; set; }
        /// <summary>
        /// Устанавливает порядковый номер в дереве
        /// </summary>
        void SetOrdinal(int ordinal);
    }
}
