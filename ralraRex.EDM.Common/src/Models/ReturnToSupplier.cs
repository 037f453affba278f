namespace ralraRex.EDM.Common.Models
{
    /// <summary>
    ///     Возврат поставщику
    /// </summary>
    public class ReturnToSupplier : DocumentBase
    {
    }
}
