using System;

namespace ralraRex.ARMCasher.Loyalty.PCX
{
    /// <summary>
    /// Операция процессинга программы лояльности по позиции чека (таблица PCX_CHEQUE_ITEM): сумма
    /// списанных (Debit) или начисленных (Credit) по позиции бонусов.
    /// </summary>
    public class PCX_CHEQUE_ITEM : ICloneable
    {
        public Guid ID_CHEQUE_ITEM_GLOBAL { get; set; }

        public decimal SUMM { get; set; }

        /// <summary>Вид операции (OperTypeEnum.ToDbValue()).</summary>
        public string OPER_TYPE { get; set; }

        public decimal? SUMM_SCORE { get; set; }

        public string TRANSACTION_ID { get; set; }

        public string CLIENT_ID { get; set; }

        /// <summary>Вид программы лояльности (LoyaltyType).</summary>
        public int CLIENT_ID_TYPE { get; set; }

        public string STATUS { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
