/*
 * Pairs a global goods id with its price-list goods item id.
 */
using System;

namespace ralraRex.PList.Data.Models
{
	public class PriceListGoodsItemProjection
	{
		public Guid IdGoodsGlobal { get; set; }
		public Guid IdPriceListGoodsItem { get; set; }
	}
}
