/*
 * Records the result of an internet-order charge or refund as a card authorization. The
 * constructor fills the base class with the cheque id, sum, message, cancelled flag and
 * online-print flag, leaves the other text fields empty, and keeps the pinpad and the
 * request/response details.
 */
using ralraRex.ARMPinpad;
using ralraRex.OnlineTerminal.Common;
using ralraRex.OnlineTerminal.MiveNix;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.ARMPinpadInternetOrder
{
    class GardeliaInternetOrderAuthorizeTransaction : CardAuthorizeTransaction
    {
        IPinpad pinpad;
        /// <summary>
        /// Details usually holds the request order JSON and the response JSON, separated by a
        /// newline.
        /// </summary>
        public GardeliaInternetOrderAuthorizeTransaction(Guid chequeId, bool isCancelled, string message, uint sum, string details, IPinpad pinpad, bool printedOnline)
            : base(PinpadType.GardeliaInternetOrder, chequeId, sum, string.Empty, message, string.Empty, String.Empty, String.Empty, isCancelled, new List<string>(), printedOnline)
        {
            this.pinpad = pinpad;
            this.Details = details;
        }

        public override void Commit()
        {
        }

        public override string Rollback()
        {
            throw new NotImplementedException();
        }
    }
}
