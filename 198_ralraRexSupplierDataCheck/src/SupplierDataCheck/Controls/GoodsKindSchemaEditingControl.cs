/*
 * Scale editor for goods-kind rows: GetScales casts the parameter to
 * GoodsKindAdpriceSchemaParameter and returns its own Scales list, so grid edits change that
 * parameter; any other parameter type throws InvalidCastException.
 */
using System.Collections.Generic;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Controls
{
	/// <summary>
	/// Редактирование схемы предельных наценок поставщика по видам товара.
	/// </summary>
	public class GoodsKindSchemaEditingControl : ScaleSchemaEditingControl<GoodsKindAdpriceScale>
	{
		public GoodsKindSchemaEditingControl()
			: base("Схема предельных наценок поставщика для видов товара", "GoodsKindSchemaEditingControl")
		{
		}

		protected override List<GoodsKindAdpriceScale> GetScales(ISupplierDataCheckParameter parameter)
		{
			return ((GoodsKindAdpriceSchemaParameter)parameter).Scales;
		}
	}
}
