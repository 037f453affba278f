namespace ralraRex.MetaData.Core.Enums
{
    /// <summary>
    /// Панель, на которой стоит кнопка: основная или панель фильтра.
    /// </summary>
    public enum EToolBarKind
    {
        Normal = 0,
        Filter = 1
    }
}
