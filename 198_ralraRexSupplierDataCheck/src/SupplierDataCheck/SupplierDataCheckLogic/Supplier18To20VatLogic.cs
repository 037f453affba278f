/*
 * Flags lines that still carry a VAT rate of 18 in documents dated on or after a fixed cutoff.
 * Incoming invoices are judged by supplier VAT and outgoing ones by retail VAT; other sources are
 * left untouched.
 */
using System;
using ralraRex.CommonEx;
using ralraRex.SupplierDataCheck.Interfaces;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
	internal class Supplier18To20VatLogic : BaseSupplierDataCheckLogic
	{
		private static readonly DateTime StartNewRule = new DateTime(2019, 1, 1);

		public override void InnerCheck(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state, SupplierDataCheckMessages checkMessages, IEntityCache cache)
		{
			switch (environment.Source)
			{
			case SupplierDataCheckSource.Invoice:
				// Incoming lines are flagged only when SupplierUseVat is set and their prices do
				// not work out to 18.
				if (environment.DocumentDate >= StartNewRule && item.SupplierUseVat && item.SupplierVat == 18
					&& ValidateSupplierVat(item))
				{
					checkMessages.Message = SysMessage.GetMessage("DATA_CONTROL_SUPPLIER_18_TO_20_VAT");
					checkMessages.SummaryMessage = SysMessage.GetMessage("DATA_CONTROL_SUPPLIER_18_TO_20_VAT_S");
				}
				break;
			case SupplierDataCheckSource.InvoiceOut:
				if (environment.DocumentDate >= StartNewRule && item.RetailVat == 18)
				{
					checkMessages.Message = SysMessage.GetMessage("DATA_CONTROL_SUPPLIER_18_TO_20_VAT");
					checkMessages.SummaryMessage = SysMessage.GetMessage("DATA_CONTROL_SUPPLIER_18_TO_20_VAT_S");
				}
				break;
			}
		}

		private static bool ValidateSupplierVat(ISupplierDataCheckItem item)
		{
			if (item.SupplierPriceNoVat == 0)
			{
				return false;
			}

			// With 100 without VAT and 118 with VAT the rate comes to 18, so there is no flag.
			// With 120 it comes to 20 and the line is flagged. A zero base price returns false
			// first, which avoids dividing by zero.
			var vat = Math.Round((item.SupplierPriceVat - item.SupplierPriceNoVat) / item.SupplierPriceNoVat * 100);
			return vat != 18;
		}
	}
}
