namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Действие таблицы, которое остаётся доступным и тогда, когда действия над документами
    /// заблокированы (например, идёт сессия инвентаризации): обновление списка и т.п.
    /// </summary>
    public interface IPluginGridAllowAction
    {
    }
}
