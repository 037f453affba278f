namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Действие таблицы, доступ к которому проверяется по правам пользователя.
    /// </summary>
    public interface IPluginGridSecurityAction : IPluginGridAction
    {
    }
}
