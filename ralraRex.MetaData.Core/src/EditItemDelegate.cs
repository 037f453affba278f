namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Обработчик действия над элементом списка UCListEdit (новый элемент, правка элемента).
    /// </summary>
    public delegate void EditItemDelegate(object editItem);
}
