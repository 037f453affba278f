/*
 * Holds an incoming document's id, number, contract number and two supplier sums, one including
 * VAT.
 */
using System;

namespace ralraRex.SupplierDataCheck.Models
{
	internal class IncomingDocumentProjection
	{
		public Guid Id { get; set; }
		public string Number { get; set; }
		public decimal SupplierSumWithVat { get; set; }
		public decimal SupplierSumVat { get; set; }
		public string ContractNumber { get; set; }
	}
}
