/*
 * Event for a tax inspector login; it carries a cheque through ChequeBEvent and a constant
 * Description, separate from CashierLoginEvent.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Вход налогового инспектора.
    /// </summary>
    public class TaxInspectorLoginEvent : ChequeBEvent
    {
        public TaxInspectorLoginEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Вход налогового инспектора"; }
        }
    }
}
