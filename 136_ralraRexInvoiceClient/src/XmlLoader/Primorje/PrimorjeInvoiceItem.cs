/*
 * Turns a parsed generic invoice item into a Primorje item by copying its fields, series and KIZ
 * codes. It adds a goods-contract id resolved from the database. That id is looked up lazily on
 * the first read of IdGoscontractGoods, using IdSupplier, GoscontractCode, GoodsCode and
 * SupplierPrice. For that reason IdSupplier has to be set before the first read. FillInvoiceItem
 * fills the invoice row through the base class and then writes the id onto it.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.GenericLoader;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Client;


using Dapper;

namespace ralraRex.Invoice.Client.XmlLoader.Primorje
{
	using Kiz = ralraRex.Common.DigitalInvoice.Interfaces.Kiz;

	public class PrimorjeInvoiceItem : GenericDigitalInvoiceItem, IInvoiceItemMethods
	{
		public PrimorjeInvoiceItem(GenericDigitalInvoiceItem item)
		{
			SupplierVatSum = item.SupplierVatSum;
			SupplierVat = item.SupplierVat;
			SupplierSumVat = item.SupplierSumVat;
			SupplierSum = item.SupplierSum;
			SupplierPriceWithoutVat = item.SupplierPriceWithoutVat;
			SupplierPrice = item.SupplierPrice;
			Quantity = item.Quantity;
			ManufacturerPriceWithoutVat = item.ManufacturerPriceWithoutVat;
			Manufacturer = item.Manufacturer;
			GoodsCode = item.GoodsCode;
			Goods = item.Goods;
			SupplierAdprice = item.SupplierAdprice;
			Important = item.Important;
			RegisterPrice = item.RegisterPrice;
			Country = item.Country;
			CdNumber = item.CdNumber;
			REG_CERT_NAME = item.REG_CERT_NAME;
			REG_CERT_DATE = item.REG_CERT_DATE;
			REG_CERT_ORGAN = item.REG_CERT_ORGAN;
			RetailPriceVat = item.RetailPriceVat;
			Barcode = item.Barcode;
			GoscontractCode = item.GoscontractCode;
			InternalBarcode = item.InternalBarcode;
			Box = item.Box;
			DateZ = item.DateZ;
			PRODUCER_RELEASE_DATE = item.PRODUCER_RELEASE_DATE;
			SupplierCode = item.SupplierCode;
			OrderNumber = item.OrderNumber;
			ProtectCode = item.ProtectCode;
			GoscontractCode = item.GoscontractCode;
			GTIN = item.GTIN;
			IsKiz = item.IsKiz;

			foreach (var goodsInfo in item._Series)
			{
				var gInfo = goodsInfo.Copy();
				_Series.Add(gInfo);
			}

			// Kizes always gets a new list, and a null source list yields an empty one. Each KIZ
			// is rebuilt carrying only Barcode, Gtin and SGtin.
			Kizes = new List<Kiz>();
			foreach (var kiz in item.Kizes ?? new List<Kiz>())
			{
				var kiz1 = new Kiz();
				kiz1.Barcode = kiz.Barcode;
				kiz1.Gtin = kiz.Gtin;
				kiz1.SGtin = kiz.SGtin;
				Kizes.Add(kiz1);
			}
			// Only the lookup is set up here, and the query runs later. It reads IdSupplier when
			// first evaluated, so a supplier id assigned after construction is the one used.
			lazyIdGoscontractGoods = new Lazy<Guid>(GetIdGoscontractGoods);
		}
		
		private readonly Lazy<Guid> lazyIdGoscontractGoods;
		
		/// <summary>
		/// ID_GOS_CONTRACT_GOODS
		/// </summary>
		public Guid IdGoscontractGoods {
			// The first read runs the database query and caches its result. Later reads return the
			// cached Guid even if the inputs have changed since.
			get { return lazyIdGoscontractGoods.Value; }
		}
		
		/// <summary>
		/// Поставщик
		/// </summary>
		public long IdSupplier { get; internal set; }

		/// <summary>
		/// Найти ID_GOS_CONTRACT_GOODS по товару
		/// </summary>
		private Guid GetIdGoscontractGoods()
		{
			Guid idGoscontractGoods;
			using (var conn = new SqlConnection(new DataService_BL().ConnectionString))
			{
				// Dapper returns Guid.Empty when no row matches. Rows deleted by date in any of
				// the three tables are excluded. When the contract's REFERENT_PRICE is null or 0,
				// the row price must equal SupplierPrice; for example, SupplierPrice 10.5 matches
				// only rows priced 10.5. Otherwise the price condition compares the row with
				// itself and filters nothing.
				idGoscontractGoods = conn.QueryFirstOrDefault<Guid>(
					@" 
            SELECT gcg.ID_GOS_CONTRACT_GOODS 
            FROM dbo.GOS_CONTRACT_GOODS gcg 
            JOIN dbo.GOS_CONTRACT gc ON gc.ID_GOS_CONTRACT = gcg.ID_GOS_CONTRACT 
            JOIN dbo.GOODS_CODE gcd ON gcd.ID_GOODS = gcg.ID_GOODS AND gcd.ID_CONTRACTOR = @IdSupplier 
            WHERE gc.CODE = @GoscontractCode AND gcd.CODE = @GoodsCode AND gcg.PRICE = (CASE ISNULL(gc.REFERENT_PRICE, 0) WHEN 0 THEN @SupplierPrice ELSE gcg.PRICE END)
            AND gcg.DATE_DELETED IS NULL AND gc.DATE_DELETED IS NULL AND gcd.DATE_DELETED IS NULL",
	param: new { IdSupplier, GoscontractCode, GoodsCode, SupplierPrice }
				);
			}
			
			return idGoscontractGoods;
		}

		public void FillInvoiceItem(INVOICE_ITEM item, long idSeries, Guid idRegCert)
		{
			base.FillInvoiceItem(item, idSeries, idRegCert);
			// On the first fill, reading the property here triggers the database lookup.
			item.ID_GOS_CONTRACT_GOODS = IdGoscontractGoods;
		}
	}
}
