using System;

namespace ralraRex.CommonEx.DocumentReserve
{
	/// <summary>
	/// One reserve of a document as it stands in the database: the document, the lot (and its
	/// goods) and the quantity reserved.
	/// </summary>
	[Serializable]
	public class DocReserveItem
	{
		public Guid IdDocGlobal { get; set; }

		public long IdLot { get; set; }

		public Guid IdLotGlobal { get; set; }

		public Guid IdGoodsGlobal { get; set; }

		public decimal Quantity { get; set; }
	}
}
