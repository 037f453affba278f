namespace ralraRex.ActDeduction.Client.DeductionReason.BusinessObject
{
    /// <summary>
    /// Причины списания, которые акт списания проверяет по коду причины (коды - те же, что у
    /// EWithdrawalType).
    /// </summary>
    public enum DeductionReasonType
    {
        /// <summary>
        /// Списание разукомплектованной потребительской упаковки
        /// </summary>
        DISASSEMBLING = (int)EWithdrawalType.WriteOffDisassembledConsumerPack
    }
}
