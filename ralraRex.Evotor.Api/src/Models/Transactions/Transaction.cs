namespace ralraRex.Evotor.Api.Models.Transactions
{
    /// <summary>
    /// Транзакция документа; вид задаёт поле type (TransactionConverter выбирает класс).
    /// </summary>
    public class Transaction
    {
        public string Type { get; set; }
    }
}
