/*
 * Plain data holder for a pinpad operation result: cancel flag, slip texts and the cheque payment.
 */
namespace ralraRex.ARMPinpad
{
    using System.Collections.Generic;
    using ralraRex.ARMCasher.BusinessObjects;

    public class PinpadResponse
    {
        public bool IsCancelled;

        public IList<string> Slips;

        public CHEQUE_PAYMENT ChequePayment;

    }
}
