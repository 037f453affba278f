/*
 * Records an MKB pinpad card payment as a card authorization transaction; committing does nothing,
 * and rolling back asks the stored pinpad to abort the payment.
 */
using System;
using System.Collections.Generic;
using ralraRex.ARMPinpad;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMPinpad.MKB
{
    class MKBCardAuthorizeTransaction : CardAuthorizeTransaction
    {
        private IPinpad _pinpad;		

        /// <summary>
        /// Carries only the cancel flag and message; the pinpad, codes, card number and cheque stay
        /// empty, and the sum is zero.
        /// </summary>
        public MKBCardAuthorizeTransaction(bool isCancelled, string message) :
            this(isCancelled, null, null, null, null, Guid.Empty, message, 0)
        {
        }

        public MKBCardAuthorizeTransaction(bool isCancelled, IPinpad pinpad, string authCode, string refNumber, 
			string pan, Guid chequeId, string message, uint sum) 
			: base( PinpadType.MKB, chequeId, sum, authCode, message, null, refNumber, pan, isCancelled, new List<string>(), false)
        {
            _pinpad = pinpad;
		}

        public override void Commit()
        {
        }

        public override string Rollback()
		{
			// The abort gets this payment's cheque, sum, authorization code and both reference
			// numbers.
			return _pinpad.Abort(ChequeId, Sum, 
				new ACQUIRING_PARAMS() {RRN = RRN, REF_NUMBER = ReferenceNumber, AUTHCODE = AuthorizationCode});
        }
    }
}
