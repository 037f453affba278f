/*
 * Card authorization record for the Ingenico terminal: the terminal slip becomes the operation's
 * only slip text, Commit does nothing, and Rollback goes back through the pinpad's Abort.
 */
using System;
using System.Collections.Generic;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMPinpad.Ingenico
{
    class IngenicoCardAuthorizeTransaction : CardAuthorizeTransaction
    {
        /// <summary>
        /// Pinpad that produced the transaction, kept so Rollback can send the cancel request
        /// through it.
        /// </summary>
        private IPinpad _pinpad;

        /// <summary>
        /// Операция терминала Ingenico: слип терминала - единственный слип-чек операции (у Arcus'а
        /// слип вместо RRN).
        /// </summary>
        public IngenicoCardAuthorizeTransaction(bool isCancelled, Guid chequeId, string authCode, string pan, IPinpad pinpad, string message, string slip)
            : base(PinpadType.Ingenico, chequeId, 0, authCode, message, null, null, pan, isCancelled,
                   string.IsNullOrEmpty(slip) ? new List<string>() : new List<string> { slip }, false)
        {
            _pinpad = pinpad;
        }

        /// <summary>
        /// Nothing needs confirming after the exchange, so only Rollback reaches the terminal.
        /// </summary>
        public override void Commit() { }

        /// <summary>
        /// Passes zero amount and null acquiring params, and returns whatever slip text Abort
        /// returns.
        /// </summary>
        public override string Rollback() { return _pinpad.Abort(ChequeId, 0, null); }
    }
}
