/*
 * Declares the settings an import reads: flags that allow creating goods, editing supplier codes,
 * and matching invoice lines to goods by code, barcode, name, percent or by hand, plus delegates
 * for the lookups.
 */
using System;
using System.Collections.Generic;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;

using ralraRex.Invoice.Import.DigitalInvoicesImport.Import.CustomGoodsConcur;
using ralraRex.Dictionary.Server;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport
{
    /// <summary>
    /// Given a line's goods link, the supplier id and the invoice date, returns the candidate goods
    /// for that line as a list of ConcurGoods.
    /// </summary>
    public delegate List<ConcurGoods> RefreshVariantsDelegate(DigitalInvoiceItemGoodsLink item, long id_supplier, DateTime invoiceDate);

	public interface IDigitalInvoiceImportSecurity
	{
		bool ForceUseSupplierGoodsInfo { get; }
		bool UseSupplierGoodsInfo { get; }
		bool CanCreateGoods { get; }

		bool CanConcurByCode { get; }
		bool CanConcurByBarcode { get; }
		bool CanConcurManual { get; }

		bool CanConcurByPercent { get; }
		bool CanConcurByName { get; }

		bool CanModifySupplierCode { get; }


		GetGoodsDelegate GetGoodsByCode { get; }
		RefreshVariantsDelegate RefreshVariants { get; }

		GetSupplierDelegate GetSupplierDelegate { get; }

		bool UseSelectedSupplier { get; }


	}

}
