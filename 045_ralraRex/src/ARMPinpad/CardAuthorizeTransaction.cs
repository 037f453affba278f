/*
 * Base class for a completed card authorization: the constructor captures the pinpad type, cheque
 * id, amount, bank reply fields, slips and flags once, and subclasses supply how the operation is
 * committed or rolled back.
 */
namespace ralraRex.ARMPinpad
{
    using ralraRex.ARMPinpadWrapper;
    using System;
    using System.Collections.Generic;

    public abstract class CardAuthorizeTransaction : ICardAuthorizeTransaction
    {
        public PinpadType AcquiringType { get; private set; }

        public Guid ChequeId { get; private set; }

        public uint Sum { get; private set; }

        public string AuthorizationCode { get; private set; }

        public string Message { get; private set; }

        public string RRN { get; private set; }

        public string ReferenceNumber { get; private set; }

        public string PAN { get; private set; }

        /// <summary>
        /// Details is the only property with a public setter, so it can be filled in after
        /// construction.
        /// </summary>
        public string Details { get; set; }

        public bool IsCancelled { get; private set; }

        public IList<string> Slips { get; private set; }

        public bool PrintedOnline { get; private set; }

        public CardAuthorizeTransaction(
            PinpadType acquiringType,
            Guid chequeId, 
            uint sum, 
            string authCode, 
            string message, 
            string rrn, 
            string refNumber, 
            string pan,
            bool isCancelled,
            IList<string> slipCheques,
            bool printedOnline)
        {
            AcquiringType = acquiringType;
            Slips = new List<string>();
            ChequeId = chequeId;
            Sum = sum;
            AuthorizationCode = authCode;
            Message = message;
            RRN = rrn;
            ReferenceNumber = refNumber;
            PAN = pan;
            IsCancelled = isCancelled;
            // Slips ends up referring to the caller's list object itself; a null argument leaves
            // Slips null.
            Slips = slipCheques;
            PrintedOnline = printedOnline;
        }

        public abstract void Commit();

        /// <summary>
        /// Rollback returns a string while Commit returns nothing; what the string holds is decided
        /// by each subclass.
        /// </summary>
        public abstract string Rollback();
    }
}
