/*
 * Runs a supplier data check that reports a KiZ duplicated in invoices. Check acts only in the
 * Validating state and hands off to GetMessage. GetMessage needs an environment that carries a
 * non-empty invoice id and an item that exposes a KiZ. It asks INVOICE_BL to validate that KiZ
 * against the invoice and builds both output messages from the blocker text it returns.
 */
using System;
using ralraRex.CommonEx;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Invoice;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic.Kiz
{
	/// <summary>
	/// Проверка дублирования КиЗ в накладных.
	/// </summary>
	public class KizDoubleInInvoiceLogic : ISupplierDataCheckLogic
	{
		/// <summary>
		/// Takes no settings, so the parameter is ignored.
		/// </summary>
		public void InitParameters(ISupplierDataCheckParameter parameter)
		{
		}

		public virtual void Check(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item,
			SupplierDataCheckValidationState state, IEntityCache cache, out string message,
			out string summaryMessage)
		{
			// Both outputs start null, so any state other than Validating yields no message.
			message = null;
			summaryMessage = null;

			if (state == SupplierDataCheckValidationState.Validating)
			{
				GetMessage(environment, item, 1, "DATA_CONTROL_CHK_DOUBLE_KIZ_IN_INVOICE", out message,
							out summaryMessage);
			}
		}

		protected void GetMessage(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, short acceptionType, string messageCode,
			out string message, out string summaryMessage)
		{
			var summaryEnvironment = environment as ISupplierDataCheckEnvironmentDocumentDetails;
			// Without a document-details environment, or with an empty invoice id, the check
			// passes with null messages.
			if (summaryEnvironment != null && summaryEnvironment.IdInvoiceGlobal != Guid.Empty)
			{
				var item1 = item as ISimpleKizEntity;
				if (item1 != null)
				{
					string blockerMessage =
						new INVOICE_BL().ValidateOnKizDoubleInvoice(summaryEnvironment.IdInvoiceGlobal, item1.Kiz);
					// A null, empty or whitespace result means the KiZ passed validation.
					if (!string.IsNullOrWhiteSpace(blockerMessage))
					{
						var infoMessage = SysMessage.GetMessage(messageCode);

						// The text looked up for messageCode comes first, then the validator text,
						// each on its own line between newlines. The summary gets the same string.
						message = String.Format("\n{0}\n{1}\n", infoMessage, blockerMessage);
						summaryMessage = message;
						return;
					}
				}
			}
			// Out parameters must be assigned on every path, so each fall-through reports no
			// message.
			message = null;
			summaryMessage = null;
		}
	}
}
