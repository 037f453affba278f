namespace ralraRex.MetaData.Core.MetaGe
{
    /// <summary>
    /// Обработчик команды контекстного меню таблицы редактора (добавить или удалить строку).
    /// </summary>
    public delegate void ContextMenuDelegate();
}
