namespace ralraRex.EDM.Common.Models
{
    /// <summary>
    ///     Расходная накладная
    /// </summary>
    public class SalesInvoice : DocumentBase
    {
    }
}
