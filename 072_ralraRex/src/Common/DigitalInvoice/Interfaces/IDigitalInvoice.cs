/*
 * Declares read-only views of a digital invoice and its line items, plus a reader that turns one
 * file into a list of invoices. An invoice exposes header parties and their codes, a stated Sum
 * and a SumByItems alongside its Items. Each item exposes goods data, supplier and manufacturer
 * prices, VAT, margins and marking codes.
 */
using System;
using System.Collections.Generic;

namespace ralraRex.Common.DigitalInvoice.Interfaces
{
	public interface IDigitalInvoice
	{
		string DocumentNumber { get; }
		DateTime Date { get; }
		decimal Sum { get; }
		string PayerCode { get; }
		string Payer { get; }
		string RecipientCode { get; }
		string Recipient { get; }
		string SupplierCode { get; }
		string Supplier { get; }
		List<IDigitalInvoiceItem> Items { get; }
		decimal SumByItems { get; }
		string MCode { get; }
		string MCodeEx { get; }
		string LotNum { get; }
		string Consignee { get; }
		string GK { get; }
		string KizCode { get; }
		string KizCodeSup { get; }
		short? KizAcceptionType { get; }
	}

	public interface IDigitalInvoiceItem
	{
		string GoodsCode { get; }
		string Goods { get; }
		string Manufacturer { get; }
		string Country { get; }
		decimal Quantity { get; }
		string Series { get; }
		decimal SupplierPrice { get; }
		decimal SupplierPriceWithoutVat { get; }
		decimal ManufacturerPriceWithoutVat { get; }
		string Barcode { get; }
		bool? Important { get; }
		decimal? RegisterPrice { get; }
		IEnumerable<KeyValuePair<int, Tuple<decimal, decimal, decimal>>> SupplierMargins { get; }
		decimal SupplierVat { get; }
		bool? IsKiz { get; }
		string GTIN { get; }
		List<Kiz> Kizes { get; }
		DateTime? PRODUCER_RELEASE_DATE { get; }
		string GKCode { get; }
	}

	public interface IDigitalInvoiceReader
	{
		string FileMask { get; }
		IList<IDigitalInvoice> Read(string filePath, ParentContextData data);
	}
}
