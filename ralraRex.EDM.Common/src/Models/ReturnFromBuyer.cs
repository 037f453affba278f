namespace ralraRex.EDM.Common.Models
{
    /// <summary>
    ///     Возврат от покупателя
    /// </summary>
    public class ReturnFromBuyer : DocumentBase
    {
    }
}
