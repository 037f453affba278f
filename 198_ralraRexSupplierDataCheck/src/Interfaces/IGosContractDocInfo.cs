/*
 * Exposes one read-only long, IdContractorLotWinner, from a document's information.
 */
namespace ralraRex.SupplierDataCheck.Interfaces
{
	public interface IGosContractDocInfo {
		long IdContractorLotWinner { get; }
	}
}
