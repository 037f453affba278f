/*
 * Pairs a global goods id and a global contractor id with a decimal FACT value, each bound to its
 * named data column.
 */
using System;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.MarketContract.Plan
{
	public class MarketContractPlanParameterFact
	{
		[DataProperty("ID_GOODS_GLOBAL")]
		public Guid IdGoodsGlobal { get; set; }
		[DataProperty("ID_CONTRACTOR_GLOBAL")]
		public Guid IdContractorGlobal { get; set; }
		[DataProperty("FACT")]
		public decimal Fact { get; set; }
	}
}
