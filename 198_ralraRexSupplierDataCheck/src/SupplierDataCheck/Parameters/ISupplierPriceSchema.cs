/*
 * Returns a List of SupplierPriceScale, so callers can change its contents directly.
 */
using ralraRex.SupplierDataCheck.Interfaces;
using System.Collections.Generic;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
	public interface ISupplierPriceSchema
	{
		List<SupplierPriceScale> Scales { get; }
	}
}
