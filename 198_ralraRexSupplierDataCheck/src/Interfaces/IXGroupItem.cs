/*
 * Exposes an OrderDate and an IdMovementTo value for an item, both read-only.
 */
using System;

namespace ralraRex.SupplierDataCheck.Interfaces
{
	public interface IXGroupItem
	{
		DateTime OrderDate { get; }
		long IdMovementTo { get; }
	}
}
