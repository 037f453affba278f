/*
 * Base for card payment events: it passes the cheque and the paid sum to PaymentEvent and keeps
 * the card type and number, which can only be set in the constructor.
 */
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Оплата по карте: вид и номер карты.
    /// </summary>
    public abstract class CardSaleBEvent : PaymentEvent
    {
        protected CardSaleBEvent(CHEQUE cheque, decimal paySum, string cardType, string cardNum)
            : base(cheque, paySum)
        {
            CardType = cardType;
            CardNum = cardNum;
        }

        public string CardType { get; private set; }

        public string CardNum { get; private set; }
    }
}
