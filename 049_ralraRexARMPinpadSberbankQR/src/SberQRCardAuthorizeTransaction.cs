/*
 * Wraps a completed QR payment or refund as a SberQR card transaction, keeping the serialized bank
 * response and the issuing pinpad; Commit does nothing, while Rollback goes back through that
 * pinpad.
 */
using System;
using System.Collections.Generic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.OnlineTerminal.SberQR;

namespace ralraRex.ARMPinpad.SberbankQR
{
	/// <summary>
	/// Транзакция авторизации карты.
	/// </summary>
	public class SberQRCardAuthorizeTransaction : CardAuthorizeTransaction
	{
		private readonly IPinpad _pinpad;

		/// <summary>
		/// Конструктор.
		/// </summary>
		public SberQRCardAuthorizeTransaction(Guid chequeId, uint sum, string auth, string rrn, string orderId, string operationId, string details, IPinpad pinpad)
			: base(PinpadType.SberQR, chequeId, sum, auth, string.Empty, rrn, operationId, orderId, false, new List<string>(), false)
		{
			_pinpad = pinpad;

			// Details holds the JSON of the bank response supplied by the pinpad.
			Details = details;
		}

		/// <summary>
		/// Подтверждение транзакции.
		/// </summary>
		public override void Commit()
		{
		}

		/// <summary>
		/// Отмена транзакции.
		/// </summary>
		public override string Rollback()
		{
			// Stored RRN, reference number, auth code and PAN are passed with the cheque id and
			// sum to the pinpad's Abort, whose text is returned.
			var res = _pinpad.Abort(ChequeId, Sum, new ACQUIRING_PARAMS
			{
				RRN = RRN,
				REF_NUMBER = ReferenceNumber,
				AUTHCODE = AuthorizationCode,
				PAN = PAN,
			});

			return res;
		}
	}
}
