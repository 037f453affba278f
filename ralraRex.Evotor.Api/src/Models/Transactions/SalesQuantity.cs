namespace ralraRex.Evotor.Api.Models.Transactions
{
    /// <summary>
    /// Число чеков продажи и возврата.
    /// </summary>
    public class SalesQuantity
    {
        public int? Quantity { get; set; }
        public int? Back { get; set; }
    }
}
