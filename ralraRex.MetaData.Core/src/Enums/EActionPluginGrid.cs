namespace ralraRex.MetaData.Core.Enums
{
    /// <summary>
    /// Роль действия таблицы: обычная команда, создание или правка строки (по ним таблица
    /// решает, что выполнять по Insert и двойному щелчку).
    /// </summary>
    public enum EActionPluginGrid
    {
        None = 0,
        Create = 1,
        Edit = 2,
        Delete = 3
    }
}
