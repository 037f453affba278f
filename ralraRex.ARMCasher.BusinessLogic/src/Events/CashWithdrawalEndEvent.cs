/*
 * Event for the end of a cash withdrawal; unlike the Complete events it keeps no start event, only
 * the cheque and a fixed Description.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Завершение изъятия наличных.
    /// </summary>
    public class CashWithdrawalEndEvent : ChequeBEvent
    {
        public CashWithdrawalEndEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Завершение изъятия наличных"; }
        }
    }
}
