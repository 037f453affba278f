/*
 * Warns when a supplier price with VAT differs from the no-VAT price plus its VAT by more than the
 * accuracy set through InitParameters. The check applies to every document source.
 */
using ralraRex.CommonEx;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;
using System;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
	class VatDoesNotMatchNoVatLogic : ISupplierDataCheckLogic
	{
		private decimal _accuracy;
		public void InitParameters(ISupplierDataCheckParameter parameter)
		{
			// A parameter that is not a CalcAccuracyParameter throws; until the accuracy is set it
			// stays zero.
			var accuracyParameter = parameter as CalcAccuracyParameter;
			if (accuracyParameter == null)
			{
				throw new ArgumentNullException("accuracyParameter");
			}
			_accuracy = accuracyParameter.Accuracy;
		}

		public void Check(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state, IEntityCache cache, out string message, out string summaryMessage)
		{
			message = null;
			summaryMessage = null;

			var supplierVat = item.SupplierVat;
			// With 100 without VAT at a rate of 10, the expected price is 110. An actual price of
			// 110.50 against an accuracy of 0.01 warns.
			var priceWithVatCalc = item.SupplierPriceNoVat + item.SupplierPriceNoVat * supplierVat / 100;
			if (Math.Abs(priceWithVatCalc - item.SupplierPriceVat) > _accuracy)
			{
				message = SysMessage.GetMessage("DATA_CONTROL_VAT_DOES_NOT_MATCH_NOVAT", item.SupplierPriceVat, supplierVat, priceWithVatCalc);
				summaryMessage = SysMessage.GetMessage("DATA_CONTROL_VAT_DOES_NOT_MATCH_NOVAT_S");
			}
		}
	}
}
