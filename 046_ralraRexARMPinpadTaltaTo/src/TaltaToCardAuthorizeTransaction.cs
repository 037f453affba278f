/*
 * Represents a card authorization made through this pinpad, recorded in the base class with type
 * TaltaTo. It keeps the pinpad that produced it, so that Rollback can send an abort back through
 * it; Commit does nothing.
 */
using System;
using System.Collections.Generic;

namespace ralraRex.ARMPinpad.TaltaTo
{
    /// <summary>
    /// Авторизованная операция между ЭВ и ПИНПАДОМ
    /// </summary>
    public class TaltaToCardAuthorizeTransaction : CardAuthorizeTransaction
    {
        private IPinpad pinpad;

        /// <summary>
        /// Конструктор объекта
        /// </summary>
        /// <param name="chequeId">Идентификатор операции</param>
        /// <param name="sum">Сумма</param>
        /// <param name="auth">Код авторизации</param>
        /// <param name="rrn">Ссылочный номер парарзации</param>
        /// <param name="pinpad">Пинпад</param>
        public TaltaToCardAuthorizeTransaction(Guid chequeId, uint sum, string auth, string rrn, IPinpad pinpad)
            : base(PinpadType.TaltaTo, chequeId, sum, auth, string.Empty, rrn, string.Empty, string.Empty, false, new List<string>(), false)
        {
            // Kept so that Rollback can call Abort on the same device that made the charge.
            this.pinpad = pinpad;
        }

        /// <summary>
        /// Подтверждение операции
        /// </summary>
        public override void Commit()
        {
            //ignore
        }

        /// <summary>
        /// Отмена операции
        /// </summary>
        public override string Rollback()
        {
            // Rollback copies the RRN, reference number and authorization code from the base
            // transaction into fresh acquiring parameters.
            ralraRex.ARMCasher.BusinessObjects.ACQUIRING_PARAMS pars = new ralraRex.ARMCasher.BusinessObjects.ACQUIRING_PARAMS();
            pars.RRN = this.RRN;
            pars.REF_NUMBER = this.ReferenceNumber;
            pars.AUTHCODE = this.AuthorizationCode;

            // Passes the cheque ID and the stored sum so that Abort can identify the operation,
            // and returns Abort's reply unchanged.
            return pinpad.Abort(this.ChequeId, this.Sum, pars);
        }

    }
}
