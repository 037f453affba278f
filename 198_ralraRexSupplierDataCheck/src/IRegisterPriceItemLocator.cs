/*
 * Exposes three read-only values as one lookup key: a goods id, a date and a WithoutDeleted flag.
 */
using System;

namespace ralraRex.SupplierDataCheck
{
	public interface IRegisterPriceItemLocator
	{
		long IdGoods { get; }
		DateTime Date { get; }
		bool WithoutDeleted { get; }
	}
}
