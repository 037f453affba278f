namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Событие завершения операции, знающее её длительность (в секундах, от события начала).
    /// </summary>
    public interface IDurationCompleteEventArgs
    {
        double Duration { get; }
    }
}
