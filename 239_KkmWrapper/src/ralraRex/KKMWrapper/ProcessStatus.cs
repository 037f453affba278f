namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Ход проверки кода маркировки на ККМ.
    /// </summary>
    public enum ProcessStatus
    {
        InProgress = 0,
        Successful = 1,
        Failed = 2
    }
}
