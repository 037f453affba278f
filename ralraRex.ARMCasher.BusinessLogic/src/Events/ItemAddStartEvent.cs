using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Позиция добавляется в чек CurrentCheque (ещё не добавлена). Исключение подписчика отменяет
    /// добавление.
    /// </summary>
    public class ItemAddStartEvent : ChequeItemBEvent
    {
        public ItemAddStartEvent(CHEQUE_ITEM item, CHEQUE currentCheque)
            : base(item, currentCheque)
        {
            CurrentCheque = currentCheque;
        }

        public CHEQUE CurrentCheque { get; private set; }

        public override string Description
        {
            get { return "Добавление позиции в чек"; }
        }
    }
}
