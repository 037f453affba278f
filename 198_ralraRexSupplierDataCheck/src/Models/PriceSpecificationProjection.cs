/*
 * Pairs a goods id with a price. PriceContractProjection and PriceGosContractProjection add no
 * members, so they differ only by type.
 */
namespace ralraRex.SupplierDataCheck.Models
{
	internal abstract class PriceSpecificationProjection
	{
		public long IdGoods { get; set; }
		public decimal Price { get; set; }
	}

	internal class PriceContractProjection : PriceSpecificationProjection
	{
	}

	internal class PriceGosContractProjection : PriceSpecificationProjection
	{
	}
}
