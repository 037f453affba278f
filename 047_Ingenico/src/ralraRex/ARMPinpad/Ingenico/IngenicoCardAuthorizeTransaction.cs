using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMPinpad.Ingenico
{
    class IngenicoCardAuthorizeTransaction : CardAuthorizeTransaction
    {
        private IPinpad _pinpad;

        public override void Commit() { }

        /// <summary>
        /// Cancels the terminal's last successful operation as a whole; the cheque id and zero
        /// amount given here are not sent to the terminal.
        /// </summary>
        public override string Rollback() { return _pinpad.Abort(ChequeId, 0, null); }
    }
}
