/*
 * Reads an SST/TXT electronic invoice file into a single generic digital invoice. The constructor
 * loads a layout structure from the settings path in ImportArgs. Read uses that structure with
 * SstLoader to parse the file and maps the trimmed header fields. It then converts each item with
 * its KIZ codes, series and certificates. Every item goes through the AddItems overload that takes
 * context data, so subclasses can substitute their own item type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ralraRex.Common.DigitalInvoice;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.DigitalInvoice;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.GenericLoader;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client.XmlLoader
{
    using Kiz = ralraRex.Common.DigitalInvoice.Interfaces.Kiz;

    [DigitalInvoiceReaderName("SST_XML_LOADER", "Электронные накладные формата: SST, TXT")]
    public class Sst2XmlReader : DigitalInvoiceReaderBase
    {
        private readonly SstLoader _loader = new SstLoader();
        
        
        public Sst2XmlReader(ImportArgs pSupplier) : base(pSupplier)
        {
            // When the settings path is blank or the file is missing, _sstStructure stays null and
            // Read returns an empty list instead of failing.
            if (string.IsNullOrEmpty(ImportArgs.XmlSettingsPath) || !File.Exists(ImportArgs.XmlSettingsPath)) return;
            _sstStructure = _loader.LoadStructure(ImportArgs.XmlSettingsPath);
        }

        
        private readonly SstStructure _sstStructure;
        
        /// <summary>
        /// The mask accepts any file name or extension.
        /// </summary>
        public override string FileMask => "*.*";

        private static string Trim(string value)
		{
			// Null passes through unchanged instead of throwing.
			return value?.Trim();
		}

        public override IList<IDigitalInvoice> Read(string filePath, ParentContextData data)
        {
			if (_sstStructure == null)
			{
				return new List<IDigitalInvoice>();
			}
			var invoice = _loader.LoadInvoice(_sstStructure, filePath);

			// SumByItems starts at 0 and is increased by each item's SUPPLIER_SUM0 in the loop
			// below.
			var invoice1 = new GenericDigitalInvoice
			{
				Date = invoice.DOC_DATE,
				DocumentNumber = Trim(invoice.DOC_NUMBER),
				Factura = Trim(invoice.FACTURA),
				Factura_Date = invoice.FACTURA_DATE,
				Payer = Trim(invoice.PAYER_NAME),
				PayerCode = Trim(Utils.GetString(invoice.PAYER_CODE)),
				Recipient = Trim(invoice.RECIPIENT_NAME),
				RecipientCode = Trim(Utils.GetString(invoice.RECIPIENT_CODE)),
				Sum = invoice.DOC_SUM0,
				SumVat = invoice.DOC_SUM,
				VatSum = invoice.DOC_SVAT,
				Supplier = Trim(invoice.SUPPLIER_NAME),
				SupplierCode = Trim(Utils.GetString(invoice.SUPPLIER_CODE)),
				OrderNumber = Trim(Utils.GetString(invoice.ORDER_NUMBER)),
				BuyerFio = Trim(Utils.GetString(invoice.BUYER_FIO)),
				BuyerPhone = Trim(Utils.GetString(invoice.BUYER_PHONE)),
				SumByItems = 0,
				PayDate = invoice.PAY_DATE,
				GK = Trim(Utils.GetString(invoice.GK)),
				KizAcceptionType = invoice.KIZ_ACCEPTION_TYPE,
				KizCode = invoice.KIZ_CODE,
				KizCodeSup = invoice.KIZ_CODE_SUP,
				MCodeEx = invoice.STORE_CODE
				
			};
			// The contract number is set only when it is non-blank, and the contract date only
			// when it has a value. Otherwise the invoice keeps its defaults.
			if (!string.IsNullOrWhiteSpace(invoice.CONTR_NUM))
			{
				invoice1.ContrNum = invoice.CONTR_NUM;
			}
			if (invoice.CONTR_DATE != null)
			{
				invoice1.ContrDate = invoice.CONTR_DATE.Value;
			}

			foreach (var item in invoice.Items)
			{
				var digitalInvoiceItem = new GenericDigitalInvoiceItem
				{
					SupplierVatSum = item.SUPPLIER_SVAT,
					SupplierVat = item.SUPPLIER_VAT,
					SupplierSumVat = item.SUPPLIER_SUM,
					SupplierSum = item.SUPPLIER_SUM0,
					SupplierPriceWithoutVat = item.SUPPLIER_PRICE0,
					SupplierPrice = item.SUPPLIER_PRICE,
					Quantity = item.QUANTITY,
					ManufacturerPriceWithoutVat = item.PRODUCER_PRICE0,
					Manufacturer = Trim(item.PRODUCER),
					GoodsCode = Trim(item.GOODS_CODE),
					Goods = Trim(item.GOODS_NAME),
					SupplierAdprice = item.SUPPLIER_ADPRICE,
					Important = item.IMPORTANT,
					RegisterPrice = item.REGISTER_PRICE,
					Country = Trim(item.COUNTRY),
					CdNumber = Trim(item.CD_NUMBER),
					REG_CERT_NAME = Trim(item.REG_CERT_NAME), REG_CERT_DATE = item.REG_CERT_DATE, REG_CERT_ORGAN = Trim(item.REG_CERT_ORGAN),
					RetailPriceVat = item.RETAIL_PRICE_VAT, GoscontractCode = Trim(item.GK),

					IsKiz = item.IS_KIZ, GTIN = item.GTIN, PRODUCER_RELEASE_DATE = item.PRODUCER_RELEASE_DATE,
					DATE_ENTER_CIRCULATION = item.DATE_ENTER_CIRCULATION
				};
				// A null SGTINs list gives an empty Kizes list, while an empty non-null list
				// leaves Kizes as the item created it. Each SGTIN becomes a Kiz whose Gtin comes
				// from SGTIN_IDENTIFIER and whose Barcode comes from SGTIN_CRC_IDENTIFIER.
				if (item.SGTINs != null)
				{
					if (item.SGTINs.Any())
					{
						digitalInvoiceItem.Kizes = item.SGTINs.Select(x=>new Kiz {
							SGtin = x,
							Gtin = x.SGTIN_IDENTIFIER,
							Barcode = x.SGTIN_CRC_IDENTIFIER
						}).ToList();
					}
				}
				else
				{
					digitalInvoiceItem.Kizes = new List<Kiz>();;
				}
				// The barcode is set only when it is non-blank after trimming.
				if (item.BARCODE != null && !string.IsNullOrEmpty(item.BARCODE.Trim()))
				{
					digitalInvoiceItem.Barcode = Trim(item.BARCODE);
				}

				// A series is created if either the best-before date differs from
				// DateTime.MinValue or the series number is non-blank. For example, a blank series
				// number with a set best-before date still yields a series. Certificates are read
				// only inside this branch, so an item without a series loses them.
				if (item.BEST_BEFORE != DateTime.MinValue ||
				    (item.SERIES_NUMBER != null && !string.IsNullOrEmpty(item.SERIES_NUMBER.Trim())))
				{
					var series = new GenericSeries
					{
						DateProduction = item.DATE_PRODUCTION,
						BestBefore = item.BEST_BEFORE,
						SeriaNumber = Trim(item.SERIES_NUMBER)
					};
					foreach (var certificateItem in item.CERTIFICATES)
					{
						// A certificate is kept if any one field is filled: a non-blank number or
						// organ, or a date other than MinValue.
						if ((certificateItem.CERT_NUMBER != null && !string.IsNullOrEmpty(
							     certificateItem.CERT_NUMBER.Trim())) ||
						    certificateItem.CERT_DATE != DateTime.MinValue ||
						    certificateItem.CERT_END_DATE != DateTime.MinValue
						    || (certificateItem.CERT_ORGAN != null && !string.IsNullOrEmpty(
							    certificateItem.CERT_ORGAN.Trim())))
						{
							var certificate = new GenericCertificate
							{
								CertDate = Utils.GetDate(certificateItem.CERT_DATE),
								CertNumber = Trim(certificateItem.CERT_NUMBER),
								CertOrgan = Trim(certificateItem.CERT_ORGAN),
								CertEndDate = certificateItem.CERT_END_DATE
							};
							series.Certificates.Add(certificate);
						}
					}

					digitalInvoiceItem._Series.Add(series);
				}
				// Calling the overload with context data lets a subclass such as the Primorje
				// reader replace the item before it is added.
				AddItems(invoice1, digitalInvoiceItem, data);
				// The sum uses the supplier sum without VAT, and it is added for every item
				// whichever item type AddItems stores.
				invoice1.SumByItems += item.SUPPLIER_SUM0;
			}
			return new List<IDigitalInvoice> { invoice1 };
        }

        protected virtual void AddItems(GenericDigitalInvoice invoice, GenericDigitalInvoiceItem item)
        {
	        invoice.Items.Add(item);
        }

        /// <summary>
        /// При наследовании переопределите этот метод, чтобы добавить ваш InvoiceItem
        /// </summary>
        protected virtual void AddItems(GenericDigitalInvoice invoice, GenericDigitalInvoiceItem item, ParentContextData data)
        {
	        invoice.Items.Add(item);
        }
	}
}
