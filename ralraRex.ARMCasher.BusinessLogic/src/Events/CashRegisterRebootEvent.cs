/*
 * Event for a cash register restart; it holds the given cheque through ChequeBEvent and returns a
 * fixed Description string.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Перезапуск кассы.
    /// </summary>
    public class CashRegisterRebootEvent : ChequeBEvent
    {
        public CashRegisterRebootEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Перезапуск кассы"; }
        }
    }
}
