namespace ralraRex.ARMCasher.EvleRia.Data.Request
{
    /// <summary>
    /// Тип чека (код типа чека для ККТ).
    /// </summary>
    public enum ReceiptType
    {
        Sales = 1, // Чек прихода
        Returns = 2 // Чек возврата прихода
    }
}
