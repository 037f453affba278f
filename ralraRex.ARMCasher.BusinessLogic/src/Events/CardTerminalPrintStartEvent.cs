/*
 * Marks the start of a card terminal payment; pass this instance to CardTerminalPrintCompleteEvent
 * so that it can compute its Duration.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Начало оплаты через платёжный терминал.
    /// </summary>
    public class CardTerminalPrintStartEvent : ChequeBEvent
    {
        public CardTerminalPrintStartEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Начало оплаты через платёжный терминал"; }
        }
    }
}
