using System;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client
{
	/// <summary>
	/// Корректировка цен поставщика с делением на ставку (настройка CORRECT_SUM, ENABLE_DIVIDE = 1):
	/// вводится одна из цен, другая считается по ставке НДС строки - цена без НДС = цена с НДС / (1 + ставка).
	/// </summary>
	public class PriceCorrectionForm : PriceCorrectionFormOld
	{
		protected override void OnPriceEdited(PriceCorrectionItem item, PriceCorrectionItem original, string column)
		{
			// Ставка НДС строки в целых процентах - по исходным ценам поставщика.
			decimal rate = original.SUPPLIER_PRICE == 0
				? 0
				: Math.Round(original.SUPPLIER_VAT_PER_UNIT * 100 / original.SUPPLIER_PRICE);
			if (column == "SUPPLIER_PRICE_VAT")
				item.SUPPLIER_PRICE = Utils.Round(item.SUPPLIER_PRICE_VAT * 100 / (100 + rate), 2);
			else if (column == "SUPPLIER_PRICE")
				item.SUPPLIER_PRICE_VAT = Utils.Round(item.SUPPLIER_PRICE * (100 + rate) / 100, 2);
		}
	}
}
