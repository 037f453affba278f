namespace ralraRex.UpdateServer
{
    /// <summary>
    /// Действие над заданием из панели списка заданий.
    /// </summary>
    public enum JobOperation
    {
        Add,
        Edit,
        Delete,
        Run
    }
}
