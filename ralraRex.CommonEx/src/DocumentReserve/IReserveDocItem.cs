using System;

namespace ralraRex.CommonEx.DocumentReserve
{
	/// <summary>
	/// A row of a reserving document: the lot and quantity it takes (and the marking code, when it
	/// takes one), the document the lot is reserved for, and what is left of the lot for it.
	/// </summary>
	public interface IReserveDocItem
	{
		long ID_LOT { get; }

		decimal QUANTITY { get; }

		Guid? ID_KIZ_GLOBAL { get; }

		/// <summary>
		/// The document whose reserve the row may take (Guid.Empty for none).
		/// </summary>
		Guid IdReserveDoc { get; }

		/// <summary>
		/// What is left of the lot for this row after the reserves of other documents.
		/// </summary>
		decimal ACCESSIBLE { get; set; }
	}
}
