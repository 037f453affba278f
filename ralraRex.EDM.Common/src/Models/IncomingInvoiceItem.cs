/*
 * One invoice line: goods name and code, quantity, unit, VAT rate kept as text, unit price, and
 * the line's sum with VAT and its VAT amount, all as decimals.
 */
namespace ralraRex.EDM.Common.Models
{
    /// <summary>
    ///     Строка приходной накладной
    /// </summary>
    public class IncomingInvoiceItem
    {
        public string GoodsName { get; set; }
        public string GoodsCode { get; set; }
        public decimal Quantity { get; set; }
        public string Unit { get; set; }
        public string VatRate { get; set; }
        public decimal Price { get; set; }
        public decimal SumWithVat { get; set; }
        public decimal SumVat { get; set; }
    }
}
