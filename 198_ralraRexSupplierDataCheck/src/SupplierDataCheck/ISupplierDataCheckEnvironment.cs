/*
 * Describes the context a check runs in: its source, document date, store type and store ids. The
 * derived interface adds the document's header details for checks that need more: supplier,
 * number, totals, contract ids, KIZ codes and an untyped Tag. KizAcceptionType is nullable, so it
 * may be unset.
 */
using System;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck
{
	public interface ISupplierDataCheckEnvironment
	{
		SupplierDataCheckSource Source { get; }
		DateTime DocumentDate { get; }
		string StoreType { get; }
		long IdStore { get; }
		long IdStoreIn { get; }
		long IdStoreOut { get; }
	}

	public interface ISupplierDataCheckEnvironmentDocumentDetails : ISupplierDataCheckEnvironment
	{
		long IdSupplier { get; }
		string DocumentNumber { get; }
		Guid IdInvoiceGlobal { get; }
		decimal TotalSumWithVat { get; }
		long IdContractor { get; }
		DateTime OriginalDocumentDate { get; }
		Guid IdGosContract { get; }
		Guid IdContract { get; }
		decimal SupplierSumWithVat { get; }
		decimal SupplierSumVat { get; }
		string KizCode { get; }
		string KizCodeSup { get; }
        short? KizAcceptionType { get; }
		object Tag { get; }
		bool IsAgentContract { get; }
	}
}
