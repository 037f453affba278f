using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Событие по чеку: номер чека в ККМ, число позиций и итоги читаются из чека в момент обращения.
    /// </summary>
    public class ChequeBEvent : ArmBusinessEventArgs
    {
        public ChequeBEvent(CHEQUE cheque)
        {
            Item = cheque;
        }

        /// <summary>Чек события (может отсутствовать).</summary>
        public CHEQUE Item { get; private set; }

        /// <summary>Номер чека в ККМ.</summary>
        public long Num
        {
            get { return Item != null ? Item.KKM_CHEQUE_NUMBER : 0; }
        }

        /// <summary>Номер последней позиции чека.</summary>
        public ushort LastItemPosition
        {
            get { return Item != null ? (ushort)Math.Min(Item.CHEQUE_ITEMS.Count, ushort.MaxValue) : (ushort)0; }
        }

        /// <summary>Сумма чека со скидкой.</summary>
        public double Sum
        {
            get { return Item != null ? (double)Item.SUMM : 0d; }
        }

        /// <summary>Скидка по чеку.</summary>
        public double DiscountSum
        {
            get { return Item != null ? (double)Item.SUM_DISCOUNT : 0d; }
        }

        public override string Description
        {
            get { return "Чек"; }
        }
    }
}
