/*
 * An invoice row for the Saratov format that looks up the contract-goods record and stores its id
 * on the saved row. It is built by copying a generic row, including its series. The database query
 * runs lazily, the first time the id is read, normally from FillInvoiceItem.
 */
using System;
using System.Data.SqlClient;
using Dapper;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.GenericLoader;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.Invoice.Client.XmlLoader.Saratov
{
    public class SaratovInvoiceItem : GenericDigitalInvoiceItem, IInvoiceItemMethods
    {
        private readonly Lazy<Guid> lazyIdGoscontractGoods;
        public SaratovInvoiceItem(GenericDigitalInvoiceItem item)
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
            foreach (var series in item._Series)
            {
                _Series.Add(series);
            }
            // The factory reads the code and price fields at first access rather than here, and
            // Lazy caches the result, so each row queries only once.
            lazyIdGoscontractGoods = new Lazy<Guid>(GetIdGoscontractGoods);
        }

        public Guid IdGoscontractGoods => lazyIdGoscontractGoods.Value;

        private Guid GetIdGoscontractGoods()
        {
            using (var cnn = new SqlConnection(new DataService_BL().ConnectionString))
            {
                // Requires the contract code and goods code to match and the price to equal
                // SupplierPrice exactly. With no match, Dapper returns Guid.Empty, and that value
                // ends up on the saved row.
                return cnn.QueryFirstOrDefault<Guid>(@"
SELECT gcg.ID_GOS_CONTRACT_GOODS
FROM dbo.GOS_CONTRACT_GOODS gcg
    JOIN dbo.GOS_CONTRACT gc ON gc.ID_GOS_CONTRACT = gcg.ID_GOS_CONTRACT
    JOIN dbo.GOODS g ON g.ID_GOODS = gcg.ID_GOODS
WHERE gc.CODE = @GoscontractCode AND g.CODE = @GoodsCode AND gcg.PRICE = @SupplierPrice", new
                {
                    GoscontractCode,
                    GoodsCode,
                    SupplierPrice
                });
            }
        }

        /// <summary>
        /// Base fields are filled first, then the contract-goods id, which runs the query if it has
        /// not run yet.
        /// </summary>
        public void FillInvoiceItem(INVOICE_ITEM item, long idSeries, Guid idRegCert)
        {
            base.FillInvoiceItem(item, idSeries, idRegCert);
            item.ID_GOS_CONTRACT_GOODS = IdGoscontractGoods;
        }
    }
}
