/*
 * Plain data holders for goods. GoodsProjection carries ids, names, flags, related global ids and
 * a Groups list that starts as null. The internal classes hold a price with its date and optional
 * deletion date, and a contract id with two flags.
 */
namespace ralraRex.SupplierDataCheck.Models {
	using System;
	using System.Collections.Generic;

	public class GoodsProjection {
		public long Id { get; set; }
		public Guid IdGlobal { get; set; }
		public string Name { get; set; }
		public string ProducerName { get; set; }
		public bool IsMibp { get; set; }
		public bool IsZnvls { get; set; }
		public bool IsPkkn { get; set; }
		public bool IsOa { get; set; }
		public Guid IdCountryGlobal { get; set; }
		public Guid IdProducerGlobal { get; set; }
		public Guid IdGoodsKindGlobal { get; set; }
		public Guid IdTradeNameGlobal { get; set; }
		public List<Guid> Groups { get; set; }
	}

	internal class GoodsRegisterPriceProjection {
		public decimal Price { get; set; }
		public DateTime Date { get; set; }
		public DateTime? Deleted { get; set; }
	}

	internal class GosContractProjection {
		public Guid Id { get; set; }
		public bool IsEmpty { get; set; }
		public bool ReferentPrice { get; set; }
	}
}
