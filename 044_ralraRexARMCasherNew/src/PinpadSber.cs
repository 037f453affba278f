/*
 * An IPinpad that supports only refunds. The explicit IPinpad.Refund forwards to
 * CardTerminalSber.RefundMoneyEx, and every other member throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMPinpad;

namespace ralraRex.ARMCasherNew
{
    public class PinpadSber : IPinpad 
    {
        public ICardAuthorizeTransaction Charge(decimal amount, Guid chequeId)
        {
            throw new NotSupportedException();
        }

        public ICardAuthorizeTransaction Charge(decimal amount, CHEQUE cheque)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// As an explicit implementation, Refund is reachable only through an IPinpad reference.
        /// </summary>
        ICardAuthorizeTransaction IPinpad.Refund(decimal amount, CHEQUE refundCheque,
            CHEQUE baseCheque, ACQUIRING_PARAMS pars)
        {
            // The argument order differs: the base cheque comes before the refund cheque here, the
            // reverse of the interface method.
            var tran = CardTerminalSber.RefundMoneyEx(amount, baseCheque, refundCheque, pars);

            return tran;
        }

        public string CloseDay()
        {
            throw new NotSupportedException();
        }

        public string FullReport()
        {
            throw new NotSupportedException();
        }

        public string ShortReport()
        {
            throw new NotSupportedException();
        }


        public string Abort(Guid chequeId, uint amount = 0u, ACQUIRING_PARAMS pars = null)
        {
            throw new NotSupportedException();
        }

        public System.Collections.Generic.IList<string> Service()
        {
            throw new NotSupportedException();
        }

        public string CloseDay(Guid idCashSessionGlobal)
        {
            throw new NotSupportedException();
        }
    }
}
