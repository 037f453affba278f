/*
 * Scale editor for supplier-price rows: GetScales casts the parameter to
 * ProdPrGtReestrPrAndSupAdprFromReestrPrGtMaxSupAdprParam and returns its Scales list, which the
 * grid edits in place; another parameter type throws InvalidCastException.
 */
using System.Collections.Generic;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Controls
{
	/// <summary>
	/// Редактирование схемы предельных наценок поставщика по интервалам цены поставщика.
	/// </summary>
	public class SupplierPriceSchemaEditingControl : ScaleSchemaEditingControl<SupplierPriceScale>
	{
		public SupplierPriceSchemaEditingControl()
			: base("Схема предельных наценок поставщика по цене поставщика", "SupplierPriceSchemaEditingControl")
		{
		}

		protected override List<SupplierPriceScale> GetScales(ISupplierDataCheckParameter parameter)
		{
			return ((ProdPrGtReestrPrAndSupAdprFromReestrPrGtMaxSupAdprParam)parameter).Scales;
		}
	}
}
