/*
 * Exposes a lot's numeric IdLot and its IsKiz flag, both read-only.
 */
namespace ralraRex.SupplierDataCheck.Interfaces
{
	public interface ILotInfo
	{
		long IdLot { get; }
		bool IsKiz { get; }
	}
}
