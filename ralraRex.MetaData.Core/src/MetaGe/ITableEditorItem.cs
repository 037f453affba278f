namespace ralraRex.MetaData.Core.MetaGe
{
    /// <summary>
    /// Строка таблицы редактора (TableEditorControl). Отмечает бизнес-объекты строк документов;
    /// колонки таблицы задают их свойства с атрибутом TableField.
    /// </summary>
    public interface ITableEditorItem
    {
    }
}
