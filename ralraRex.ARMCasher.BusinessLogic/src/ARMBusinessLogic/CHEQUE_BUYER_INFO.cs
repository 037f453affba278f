using System;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Пол и возраст покупателя, отмеченные кассиром после печати чека (таблица CHEQUE_BUYER_INFO).
    /// </summary>
    public class CHEQUE_BUYER_INFO
    {
        public enum BuyerSex
        {
            MAN = 0,
            WOMAN = 1
        }

        public enum BuyerAge
        {
            LESS_THAN_30 = 0,
            BETWEEN_30_AND_50 = 1,
            BETWEEN_50_AND_70 = 2,
            MORE_THAN_70 = 3
        }

        public Guid ID_CHEQUE_GLOBAL { get; set; }

        public BuyerSex SEX { get; set; }

        public BuyerAge AGE { get; set; }
    }
}
