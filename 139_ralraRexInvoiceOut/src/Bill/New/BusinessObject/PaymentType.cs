namespace ralraRex.InvoiceOut.Bill.New.BusinessObject
{
    /// <summary>
    /// Тип оплаты
    /// </summary>
    public enum PaymentType
    {
        // Наличный
        CASH,
        //Безналичный        
        NOCASH
    }
}
