/*
 * Builds the buyers-group stop-incoming message, shared by a warning and an error type that each
 * fill the inherited _message through the same validator.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
	internal class StopIncomingFromBuyersGroupValidationWarning : BaseValidationWarning
	{
		public StopIncomingFromBuyersGroupValidationWarning(INVOICE invoice, bool isInBuyersGroup)
		{
			StopIncomingFromBuyersGroupValidator.GetMessage(invoice, isInBuyersGroup, out _message);
		}
	}

	internal class StopIncomingFromBuyersGroupValidationError : BaseValidationError
	{
		public StopIncomingFromBuyersGroupValidationError(INVOICE invoice, bool isInBuyersGroup)
		{
			StopIncomingFromBuyersGroupValidator.GetMessage(invoice, isInBuyersGroup, out _message);
		}
	}

	#region Validators
	internal static class StopIncomingFromBuyersGroupValidator
	{
		/// <summary>
		/// The caller decides group membership; the invoice is read only when isInBuyersGroup is
		/// true, so otherwise message stays null.
		/// </summary>
		public static void GetMessage(INVOICE invoice, bool isInBuyersGroup, out string message)
		{
			message = null;

			if (isInBuyersGroup)
			{
				string contractorName = invoice.CONTRACTOR_SUPPLIER_NAME;
				// The supplier contractor name is passed along with the message key.
				message = SysMessage.GetMessage("INVOICE_STOP_INCOMING_FROM_BUYERS_GROUP_VALIDATION", contractorName);
			}
		}
	}
	#endregion
}
