namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Создаёт новый элемент списка вместо создания по типу; source - элемент управления.
    /// </summary>
    public delegate object CreateItemDelegate(object source);
}
