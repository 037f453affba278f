namespace ralraRex.UpdateServer
{
    /// <summary>
    /// Разделы окна сервера обновлений (узлы дерева ServerForm).
    /// </summary>
    public enum ServerCategory
    {
        Server,
        Update,
        Jobs
    }
}
