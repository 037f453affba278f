/*
 * Holds the outcome of a card charge or refund: the cheque id, the sum in minor units, the
 * authorization code and the RRN. It keeps the pinpad that created it so that Rollback can send
 * these values back to that pinpad's Abort.
 */
using ralraRex.ARMPinpad;
namespace ralraRex.ARMPinpadCreditEuropeBank
{
    /// <summary>
    /// Транзакция списания или возврата средств с карты для Кредит Европа Банк.
    /// </summary>
    public class CreditEuropeBankCardAuthorizeTransaction : CardAuthorizeTransaction
    {
        #region Constructors

        /// <summary>
        /// Конструктор объекта <see cref="CreditEuropeBankCardAuthorizeTransaction"/>
        /// </summary>
        public CreditEuropeBankCardAuthorizeTransaction(System.Guid chequeId, uint sum, string auth, string rrn, IPinpad pinpad)
            : base(PinpadType.CreditEuropeBank, chequeId, sum, auth, string.Empty, rrn, string.Empty, string.Empty, false, new System.Collections.Generic.List<string>(), false)
        {
            // Kept only for Rollback. The base gets a fixed pinpad type and empty values for its
            // other string fields.
            this.pinpad = pinpad;
        }

        #endregion

        #region ICardAuthorizeTransaction Members

        private IPinpad pinpad;

        public override void Commit()
        {
            // Commit makes no device call.
            return;
        }

        public override string Rollback()
        {
            // Rollback packs the stored RRN, reference number and authorization code into
            // acquiring params and returns the pinpad's reply text.
            return this.pinpad.Abort(ChequeId, Sum, new ARMCasher.BusinessObjects.ACQUIRING_PARAMS { RRN = RRN, REF_NUMBER = ReferenceNumber, AUTHCODE = AuthorizationCode });
        }

        #endregion
    }
}
