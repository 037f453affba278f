namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Периодически выполняемая работа (см. <see cref="InfinityIntervalProcess{T}"/>).
    /// </summary>
    public interface IIntervalProcess
    {
        /// <summary>Пауза между выполнениями, миллисекунд.</summary>
        int PeriodMilliseconds { get; }

        void Execute();
    }
}
