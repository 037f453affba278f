namespace ralraRex.EDM.Common.Interfaces
{
    /// <summary>
    ///     Перемещение между подразделениями: отгружен ли товар
    /// </summary>
    public interface IMovingBetweenUnits : IDocument
    {
        bool? GoodsSent { get; }
    }
}
