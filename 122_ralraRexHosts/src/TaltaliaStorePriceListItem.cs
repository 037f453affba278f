using System;
using ralraRex.MetaData.Server;

namespace ralraRex.Hosts
{
	/// <summary>
	/// A goods item of the price list: the store's item id, the pharmacy's goods code, the
	/// description of the goods, price and quantity on hand.
	/// </summary>
	[Serializable]
	public class TaltaliaStorePriceListItem
	{
		[DataProperty]
		public long Id { get; set; }

		[DataProperty]
		public long SupplierIdLong { get; set; }

		[DataProperty]
		public string Name { get; set; }

		[DataProperty]
		public string Producer { get; set; }

		[DataProperty]
		public string Country { get; set; }

		[DataProperty]
		public string Barcode { get; set; }

		[DataProperty]
		public decimal Price { get; set; }

		[DataProperty]
		public decimal Qty { get; set; }

		[DataProperty]
		public Guid GuidEs { get; set; }
	}
}
