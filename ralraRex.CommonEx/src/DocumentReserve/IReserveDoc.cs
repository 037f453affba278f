using System;
using System.Collections.Generic;

namespace ralraRex.CommonEx.DocumentReserve
{
	/// <summary>
	/// A document that reserves the lots of its rows while it is edited: its global id and its
	/// rows.
	/// </summary>
	public interface IReserveDoc
	{
		Guid IdDocGlobal { get; }

		List<IReserveDocItem> Items { get; }
	}
}
