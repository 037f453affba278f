namespace ralraRex.ARMCasher.Loyalty.PCX
{
    /// <summary>
    /// Вид операции процессинга по позиции чека (PCX_CHEQUE_ITEM.OPER_TYPE, PCX_CHEQUE.OPER_TYPE):
    /// списание бонусов в оплату (Debit) или их начисление покупателю (Credit). В БД хранится имя
    /// заглавными буквами.
    /// </summary>
    public enum OperTypeEnum
    {
        Debit,
        Credit
    }

    public static class OperTypeEnumExtensions
    {
        /// <summary>Значение столбца OPER_TYPE.</summary>
        public static string ToDbValue(this OperTypeEnum operType)
        {
            return operType.ToString().ToUpperInvariant();
        }
    }
}
