/*
 * Reports a posted cheque and whether it was printed on the register; Printed is fixed at
 * construction and selects one of two Description texts.
 */
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Чек проведён; Printed — напечатан ли он на ККМ.
    /// </summary>
    public class PrintChequeEvent : ChequeBEvent
    {
        public PrintChequeEvent(CHEQUE cheque, bool printed)
            : base(cheque)
        {
            Printed = printed;
        }

        public bool Printed { get; private set; }

        public override string Description
        {
            get { return Printed ? "Чек проведён и напечатан" : "Чек проведён без печати"; }
        }
    }
}
