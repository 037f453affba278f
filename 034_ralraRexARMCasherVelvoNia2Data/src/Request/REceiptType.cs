namespace ralraRex.ARMCasher.VelvoNia._2.Data.Request
{
    /// <summary>
    /// Тип чека
    /// </summary>
    public enum ReceiptType
    {
        /// <summary>
        /// Values are sent to the register as the receipt type code and must stay 1 and 2.
        /// </summary>
        Sale = 1, // Чек прихода
        SaleReturn = 2, // Чек возврата прихода

        // Синонимы: чек прихода и чек возврата прихода.
        Sell = Sale,
        Return = SaleReturn
    }
}
