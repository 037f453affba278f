/*
 * Transaction subtype whose numeric fields are all nullable decimals, so a value missing from the
 * JSON stays null rather than zero.
 */
namespace ralraRex.Evotor.Api.Models.Transactions
{
    /// <summary>
    /// Позиция чека (REGISTER_POSITION).
    /// </summary>
    public class RegisterPosition : Transaction
    {
        public string CommodityUuid { get; set; }
        public decimal? Quantity { get; set; }
        public decimal? Price { get; set; }
        public decimal? Sum { get; set; }
        public decimal? ResultSum { get; set; }
    }
}
