/*
 * A named entry with an optional decimal value.
 */
namespace ralraRex.Evotor.Api.Models.Transactions
{
    public class Section
    {
        public string Name { get; set; }
        public decimal? Value { get; set; }
    }
}
