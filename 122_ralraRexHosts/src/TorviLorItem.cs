using System;
using ralraRex.MetaData.Server;

namespace ralraRex.Hosts
{
	/// <summary>
	/// A line of an online store order: the store's item, the pharmacy's goods code, the quantity
	/// and price ordered and the quantity the pharmacy could not supply (Faulty).
	/// </summary>
	[Serializable]
	public class TorviLorItem
	{
		[DataProperty]
		public long Id { get; set; }

		[DataProperty]
		public long OrderId { get; set; }

		[DataProperty]
		public long SupplierIdLong { get; set; }

		[DataProperty]
		public decimal Qnt { get; set; }

		[DataProperty]
		public decimal Price { get; set; }

		[DataProperty]
		public decimal Faulty { get; set; }
	}
}
