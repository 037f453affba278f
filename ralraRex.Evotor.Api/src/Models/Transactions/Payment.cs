namespace ralraRex.Evotor.Api.Models.Transactions
{
    /// <summary>
    /// Оплата (PAYMENT): сумма положительна при продаже и отрицательна при возврате.
    /// </summary>
    public class Payment : Transaction
    {
        public decimal Sum { get; set; }
        public string PaymentType { get; set; }
    }
}
