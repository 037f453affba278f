namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Ход проверки кода маркировки на ККМ (синонимы — имена, которыми его отмечают драйверы).
    /// </summary>
    public enum ProcessStatus
    {
        InProgress = 0,
        InProcess = InProgress,
        Received = InProgress,

        Successful = 1,
        Complete = Successful,
        Handled = Successful,

        Failed = 2,
        Abort = Failed
    }
}
