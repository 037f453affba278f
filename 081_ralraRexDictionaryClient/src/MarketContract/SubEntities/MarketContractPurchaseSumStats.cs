/*
 * Carries eight decimal totals mapped by DataProperty to columns: fact, percentage, pre-percentage
 * and plan values, once for purchases and once for sales.
 */
using System.Collections.Generic;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.MarketContract.SubEntities
{
	public class MarketContractPurchaseSumStats
	{
		/// <summary>
		/// Purchase and sale fields follow the same order, so each PURCHASE column has a SALE
		/// counterpart below.
		/// </summary>
		[DataProperty("FACT_PURCHASE_SUM")]
		public decimal FactPurchaseSum { set; get; }

		[DataProperty("PCT_PURCHASE_SUM")]
		public decimal PctPurchaseSum { set; get; }

		[DataProperty("PCT_PRE_PURCHASE_SUM")]
		public decimal PctPrePurchaseSum { set; get; }

		[DataProperty("PLAN_PURCHASE_SUM")]
		public decimal PlanPurchaseSum { set; get; }

		[DataProperty("FACT_SALE_SUM")]
		public decimal FactSaleSum { set; get; }

		[DataProperty("PCT_SALE_SUM")]
		public decimal PctSaleSum { set; get; }

		[DataProperty("PCT_PRE_SALE_SUM")]
		public decimal PctPreSaleSum { set; get; }

		[DataProperty("PLAN_SALE_SUM")]
		public decimal PlanSaleSum { set; get; }

	}
}
