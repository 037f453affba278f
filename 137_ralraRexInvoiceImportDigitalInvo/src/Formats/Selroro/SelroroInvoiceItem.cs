using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.CommonEx.Series.New.BusinessObject;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Server;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Selroro
{
    using Kiz = ralraRex.Common.DigitalInvoice.Interfaces.Kiz;
    /// <summary>
    /// Описывает строку цифровой накладной в формате аптечной сети.
    /// </summary>
    public class SelroroInvoiceItem : DigitalInvoiceItemBase, IDigitalInvoiceItem, IInvoiceItemMethods
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public SelroroInvoiceItem()
        {
            // The state-contract lookup is deferred to the first read of IdGoscontractGoods and
            // runs at most once; later changes to GoscontractCode, GoodsCode, IdSupplier or prices
            // do not change the cached result.
            lazyIdGoscontractGoods = new Lazy<Guid?>(GetIdGoscontractGoods);
            this.SGTINList = new List<SGTIN>();
            this.Kizes = new List<Kiz>();
        }

        /// <summary>
        /// Стоимость позиции без НДС (<see cref="IDigitalInvoiceItem.Sum"/>).
        /// </summary>
        public decimal Sum { get; internal set; }

        /// <summary>
        /// НДС %.
        /// </summary>
        public decimal VatPercent { get; internal set; }

        /// <summary>
        /// Сумма НДС.
        /// </summary>
        public decimal VatAmount { get; internal set; }

        /// <summary>
        /// Розничная цена с НДС (<see cref="IDigitalInvoiceItem.RetailPriceVat"/>).
        /// </summary>
        public decimal RetailPriceVat { get; internal set; }

        /// <summary>
        /// ГТД (<see cref="IDigitalInvoiceItem.Gtd"/>).
        /// </summary>
        public string Gtd { get; internal set; }

        /// <summary>
        /// Дата окончания срока годности (<see cref="IDigitalInvoiceItem.BestBefore"/>).
        /// </summary>
        public DateTime? BestBefore { get; internal set; }

        /// <summary>
        /// Кем выдан сертификат (<see cref="IDigitalInvoiceItem.CertificateIssuedBy"/>).
        /// </summary>
        public string CertificateIssuedBy { get; internal set; }

        /// <summary>
        /// Номер сертификата (<see cref="IDigitalInvoiceItem.CertificateNumber"/>).
        /// </summary>
        public string CertificateNumber { get; internal set; }

        /// <summary>
        /// Дата сертификата (<see cref="IDigitalInvoiceItem.CertificateDate"/>).
        /// </summary>
        public DateTime? CertificateDate { get; internal set; }

        /// <summary>
        /// Список штрихкодов (<see cref="IDigitalInvoiceItem.Barcodes"/>).
        /// </summary>
        public List<string> BarCodes { get; internal set; }

        /// <summary>
        /// Ставка НДС поставщика (<see cref="IDigitalInvoiceItem.SupplierVat"/>).
        /// </summary>
        public decimal SupplierVat { get; set; }

        /// <summary>
        /// Код поставки по ГК (<see cref="IDigitalInvoiceItem.GoscontractCode"/>).
        /// </summary>
        public string GoscontractCode { get; internal set; }

        /// <summary>
        /// ID поставщика, из которого загружается документ.
        /// </summary>
        public long IdSupplier { get; internal set; }

        /// <summary>
        /// Поле для указания, является ли препарат КИЗ-препаратом, или нет (true - является, false - не является)
        /// </summary>
        public bool IsKIZ { get; internal set; }

        private readonly Lazy<Guid?> lazyIdGoscontractGoods;

        /// <summary>
        /// ID позиции по ГК (<see cref="IDigitalInvoiceItem.IdGoscontractGoods"/>).
        /// </summary>
        public Guid? IdGoscontractGoods
        {
            get
            {
                return lazyIdGoscontractGoods.Value;
            }
        }

        /// <summary>
        /// Список SGTIN
        /// </summary>
        public List<SGTIN> SGTINList { get; private set; }

        /// <summary>
        /// Список SGTIN (интерфейсы)
        /// </summary>
        public List<ISGTIN> SGTINs { get; private set; }

        /// <summary>
        /// GTIN
        /// </summary>
        public string GTIN { get; private set; }

        /// <summary>
        /// Признак КИЗ-препарата
        /// </summary>
        public bool? IsKiz { get; internal set; }

        /// <summary>
        /// Список KIZ-кодов
        /// </summary>
        public List<Kiz> Kizes { get; set; }

        /// <summary>
        /// Дата выпуска продукции
        /// </summary>
        public DateTime? PRODUCER_RELEASE_DATE { get; set; }

        /// <summary>
        /// Код ГК АПРФ
        /// </summary>
        public string GKCode { get; set; }

        /// <summary>
        /// Добавить штрихкоды из накладной в справочник.
        /// </summary>
        private void AddBarCode(GOODS g)
        {
            // Existing codes are trimmed and blank ones dropped so that a stored code with
            // surrounding spaces still counts as present. Incoming BarCodes are compared as they
            // are, untrimmed.
            var existingBarCodes = new HashSet<string>(g.BARCODELIST.OfType<BAR_CODE>().Where(c => !String.IsNullOrWhiteSpace(c.CODE)).Select(c => c.CODE.Trim()));

            // BarCodes must be assigned before FillGoods is called; the constructor leaves it
            // null.
            foreach (var c in BarCodes)
            {
                // Only codes absent from the product are added, so repeated imports do not
                // duplicate barcodes already in the list.
                if (!existingBarCodes.Contains(c))
                {
                    g.BARCODELIST.Add(new BAR_CODE { ID_GOODS = g.ID_GOODS, CODE = c });
                }
            }
        }

        private Guid? GetIdGoscontractGoods()
        {
            // A blank or whitespace code skips the database round trip entirely.
            if (String.IsNullOrWhiteSpace(GoscontractCode)) { return null; }

            using (var conn = new SqlConnection(new DataService_BL().ConnectionString))
            {
                // QueryFirstOrDefault<Guid> yields Guid.Empty, not null, when no row matches, so
                // IdGoscontractGoods is null only when GoscontractCode is blank. A match needs the
                // contract code, the supplier's own goods code and an exact price equality, with
                // all three records not deleted.
                return conn.QueryFirstOrDefault<Guid>(
                    // Код ГК и позиция поставщика с тем же самым кодом.
                    @"
SELECT gcg.ID_GOS_CONTRACT_GOODS
FROM dbo.GOS_CONTRACT_GOODS gcg
    JOIN dbo.GOS_CONTRACT gc ON gc.ID_GOS_CONTRACT = gcg.ID_GOS_CONTRACT
    JOIN dbo.GOODS_CODE gcd ON gcd.ID_GOODS = gcg.ID_GOODS AND gcd.ID_CONTRACTOR = @IdSupplier
WHERE gc.CODE = @GoscontractCode AND gcd.CODE = @GoodsCode AND gcg.PRICE = @SupplierPrice 
AND gcg.DATE_DELETED IS NULL AND gc.DATE_DELETED IS NULL AND gcd.DATE_DELETED IS NULL",
                    new { this.IdSupplier, this.GoscontractCode, this.GoodsCode, this.SupplierPrice });
            }
        }

        public void FillInvoiceItem(INVOICE_ITEM invoiceItem, long idSeries, Guid idRegCertGlobal)
        {
            invoiceItem.QUANTITY = Quantity;
            invoiceItem.SUPPLIER_PRICE = SupplierPriceWithoutVat;
            invoiceItem.SUPPLIER_PRICE_VAT = SupplierPrice;
            invoiceItem.PRODUCER_PRICE = ManufacturerPriceWithoutVat;
            invoiceItem.SUPPLIER_SUM = Sum; // без НДС
            // The gross line sum is built from the net sum plus the VAT amount given in the
            // invoice, not recalculated from the percentage.
            invoiceItem.SUPPLIER_SUM_VAT = Sum + VatAmount; // с НДС
            invoiceItem.SUPPLIER_VAT = VatPercent;
            invoiceItem.SUPPLIER_VAT_SUM = VatAmount; // сумма НДС
            invoiceItem.GTD_NUMBER = Gtd;
            // ID_GOODS must already be set on invoiceItem, because the scaling ratio is looked up
            // by it.
            invoiceItem.ID_SCALING_RATIO = GetScalingRatioId(invoiceItem.ID_GOODS);
            invoiceItem.IdSeries = idSeries;
            invoiceItem.ID_REG_CERT_GLOBAL = idRegCertGlobal;
            invoiceItem.RETAIL_PRICE_VAT = this.RetailPriceVat;
            invoiceItem.IS_KIZ = this.IsKIZ;
            // Проставим ID ИД ГК-позиции.
            if (IdGoscontractGoods != null) { invoiceItem.ID_GOS_CONTRACT_GOODS = IdGoscontractGoods.Value; }
            // Проставим ID ИД SGTIN-а
            SGTINList.ForEach(x => x.ID_INVOICE_ITEM_GLOBAL = invoiceItem.ID_INVOICE_ITEM_GLOBAL);
            // SGTINs receive the line's global ID first, so ID_INVOICE_ITEM_GLOBAL must be
            // assigned before this method runs. Calling FillInvoiceItem twice appends the same
            // SGTIN objects again.
            invoiceItem.SGTINs.AddRange(SGTINList);

            // Если дата выпуска указана.
            if (PRODUCER_RELEASE_DATE != null)
            {
                // Assigned only when present, so a release date already on invoiceItem is not
                // cleared.
                invoiceItem.PRODUCER_RELEASE_DATE = PRODUCER_RELEASE_DATE.Value;
            }
        }

        public void FillGoods(GOODS goods)
        {
            AddBarCode(goods);
        }

        public SERIES GetSeries(long idGoods)
        {
            // A batch is created only when both the series number and the expiry date are known;
            // otherwise no SERIES and no certificate are produced.
            if (String.IsNullOrEmpty(this.Series) || this.BestBefore == null) { return null; }
            var series = new SERIES
            {
                ID_GOODS = idGoods,
                SERIES_NUMBER = this.Series,
                BEST_BEFORE = this.BestBefore.Value,
            };
            // Every batch gets exactly one certificate, even when all certificate fields are
            // empty. A missing certificate date becomes DateTime.MinValue.
            series.Certificates.Add(new CERTIFICATE
            {
                CERT_NUMBER = this.CertificateNumber,
                ISSUED_BY = this.CertificateIssuedBy,
                CERT_DATE = this.CertificateDate ?? default(DateTime),
            });
            return series;
        }

        public REG_CERT GetRegCert()
        {
            // This format carries no registration certificate, so callers always receive null
            // here.
            return null;
        }

        /// <summary>
        /// Код товара (<see cref="IDigitalInvoiceItem.GoodsCode"/>).
        /// </summary>
        public string GoodsCode { get; internal set; }

        /// <summary>
        /// Название товара (<see cref="IDigitalInvoiceItem.Goods"/>).
        /// </summary>
        public string Goods { get; internal set; }

        /// <summary>
        /// Штриход (<see cref="IDigitalInvoiceItem.Barcode"/>).
        /// </summary>
        public string Barcode { get; internal set; }

        /// <summary>
        /// Производитель (<see cref="IDigitalInvoiceItem.Manufacturer"/>).
        /// </summary>
        public string Manufacturer { get; internal set; }

        /// <summary>
        /// Страна производителя (<see cref="IDigitalInvoiceItem.Country"/>).
        /// </summary>
        public string Country { get; internal set; }

        /// <summary>
        /// Серия (<see cref="IDigitalInvoiceItem.Series"/>).
        /// </summary>
        public string Series { get; internal set; }

        /// <summary>
        /// Количество (<see cref="IDigitalInvoiceItem.Quantity"/>).
        /// </summary>
        public decimal Quantity { get; internal set; }

        /// <summary>
        /// Цена поставщика без НДС (<see cref="IDigitalInvoiceItem.SupplierPriceWithoutVat"/>).
        /// </summary>
        public decimal SupplierPriceWithoutVat { get; internal set; }

        /// <summary>
        /// Цена производителя без НДС (<see cref="IDigitalInvoiceItem.ManufacturerPriceWithoutVat"/>).
        /// </summary>
        public decimal ManufacturerPriceWithoutVat { get; internal set; }

        /// <summary>
        /// Цена поставщика с НДС (контроль наличия оптовой надбавки).
        /// </summary>
        public decimal SupplierPrice
        {
            get
            {
                // Price with VAT is computed on every read from SupplierPriceWithoutVat and
                // VatPercent, never stored. Example: 200 without VAT at 10% gives 200 + 2 * 10 =
                // 220. GetIdGoscontractGoods compares this value with GOS_CONTRACT_GOODS.PRICE, so
                // both inputs must be set before the first read of IdGoscontractGoods.
                return SupplierPriceWithoutVat + (SupplierPriceWithoutVat / 100) * VatPercent;
            }
        }

        /// <summary>
        /// Жизненно необходимый ( <see cref="IDigitalInvoiceItem.Important"/> )
        /// </summary>
        public bool? Important { get; internal set; }

        /// <summary>
        /// Цена по Реестру ( <see cref="IDigitalInvoiceItem.RegisterPrice"/> )
        /// </summary>
        public decimal? RegisterPrice { get; internal set; }

        /// <summary>
        /// Справочная информация по оптовым надбавкам.
        /// </summary>
        public IEnumerable<KeyValuePair<int, Tuple<decimal, decimal, decimal>>> SupplierMargins
        {
            get;
            internal set;
        }
    }
}
