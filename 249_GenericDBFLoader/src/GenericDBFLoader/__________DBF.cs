/*
 * Holds the header and line fields of an incoming supplier invoice and turns them into the
 * application's invoice objects. GenericDbfInvoice exposes its upper-case fields through
 * IDigitalInvoice, owns the list of line items, and builds the INVOICE header.
 * GenericDbfInvoiceItem exposes each line through IDigitalInvoiceItem and supplies the goods
 * barcode, series, registration certificate and INVOICE_ITEM values, scaling sums by DENOMINATOR.
 * EncodingEnumClass pairs an encoding choice with its display text. GenericDbfInvoiceUtils matches
 * an invoice against a number and date held in shared static fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ralraRex.Common;
using System.Text;
using System.Windows.Forms;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Import.DigitalInvoicesImport;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
using ralraRex.CommonEx.Series.New.BusinessObject;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Common.DigitalInvoice.Interfaces;
using System.IO;
using DevExpress.Utils;
using ralraRex.Common.DigitalInvoice;
using ralraRex.Interfaces;
using ralraRex.Kiz.Extensions;
using ralraRex.Kiz.Extensions.Markings;

namespace GenericDBFLoader
{
    /// <summary>
    /// Wraps an EncodingEnum with a description, and ToString returns that description, so any code
    /// that formats the object as text shows the description rather than the type name.
    /// </summary>
    class EncodingEnumClass
	{
		private EncodingEnum encoding;
		private string description;

		public EncodingEnum Encoding
		{
            get { return encoding; }
		}
		public string Description
		{
			get { return description; }
		}

		public EncodingEnumClass(EncodingEnum enc)
		{
            // Win and DOS use the enum member name as their text, and Default gets a fixed Russian
            // label; any other value leaves description null, so ToString then returns null.
            switch (enc)
            {
                case EncodingEnum.Win:
                case EncodingEnum.DOS:
                    this.description = enc.ToString();
                    break;
                case EncodingEnum.Default:
                    this.description = @"По умолчанию";
                    break;
            }

            this.encoding = enc;
		}

		public override string ToString()
		{
			return description;
		}

		/// <summary>
		/// Treats a bare EncodingEnum as equal to a wrapper holding the same value, so new
		/// EncodingEnumClass(EncodingEnum.DOS).Equals(EncodingEnum.DOS) is true; any other type
		/// falls back to reference equality.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj != null && (obj is EncodingEnumClass || obj is EncodingEnum))
			{
				return obj is EncodingEnumClass ? ((EncodingEnumClass)obj).encoding == encoding :
					(EncodingEnum)obj == encoding;
			}
			return base.Equals(obj);
		}
	}



    /// <summary>
    /// Класс описывает единицу накладной.
    /// </summary>
    public class GenericDbfInvoice : IDigitalInvoice, IInvoiceMethods
    {
        /// <summary>
        /// SumByItems starts at zero, and nothing in this class adds to it.
        /// </summary>
        public GenericDbfInvoice()
        {
            this.SumByItems = 0m;
        }


        #region Свойства
        public string DOC_NUMBER { get; set; }


        public DateTime DOC_DATE { get; set; }


        public string FACTURA { get; set; }


        public DateTime FACTURA_DATE { get; set; }


        public decimal DOC_SUM { get; set; }


        public decimal DOC_SUM_VAT { get; set; }


        public decimal DOC_VAT_SUM { get; set; }


        public string PAYER_CODE { get; set; }


        public string PAYER_NAME { get; set; }


        public string RECIPIENT_CODE { get; set; }


        public string RECIPIENT_NAME { get; set; }


        public string SUPPLER_CODE { get; set; }


        public string SUPPLER_NAME { get; set; }

        public string GK { get; set; }

        public DateTime PAY_DATE { get; set; }

        public string ORDER_NUMBER { get; set; }

        public string BUYER_FIO { get; set; }

        public string BUYER_PHONE { get; set; }

        public short? KIZ_ACCEPTION_TYPE { get; set; }

        public string KIZ_CODE { get; set; }

        public string KIZ_CODE_SUP { get; set; }




        /// <summary>
        /// These explicit interface members map the upper-case fields onto IDigitalInvoice names,
        /// and they can only be reached through an IDigitalInvoice reference.
        /// </summary>
        string IDigitalInvoice.DocumentNumber
        {
            get { return this.DOC_NUMBER; }
        }

        DateTime IDigitalInvoice.Date
        {
            get { return this.DOC_DATE; }
        }

        decimal IDigitalInvoice.Sum
        {
            get { return this.DOC_SUM; }
        }

        string IDigitalInvoice.PayerCode
        {
            get { return this.PAYER_CODE; }
        }

        string IDigitalInvoice.Payer
        {
            get { return this.PAYER_NAME; }
        }

        string IDigitalInvoice.RecipientCode
        {
            get { return this.RECIPIENT_CODE; }
        }

        string IDigitalInvoice.Recipient
        {
            get { return this.RECIPIENT_NAME; }
        }

        string IDigitalInvoice.SupplierCode
        {
            get { return this.SUPPLER_CODE; }
        }

        string IDigitalInvoice.Supplier
        {
            get { return this.SUPPLER_NAME; }
        }

        /// <summary>
        /// Consignee has no backing field and always reads as an empty string.
        /// </summary>
        string IDigitalInvoice.Consignee
        {
            get { return String.Empty; }
        }

        string IDigitalInvoice.GK
        {
            get { return this.GK; }
        }

        short? IDigitalInvoice.KizAcceptionType
        {
            get { return KIZ_ACCEPTION_TYPE; }
        }

        string IDigitalInvoice.KizCode
        {
            get { return KIZ_CODE; }
        }

        string IDigitalInvoice.KizCodeSup
        {
            get { return KIZ_CODE_SUP; }
        }

        /// <summary>
        /// The list is created once and the Items property returns that same instance, so callers
        /// fill the invoice by adding to it directly.
        /// </summary>
        private readonly List<IDigitalInvoiceItem> _items = new List<IDigitalInvoiceItem>();
        public List<IDigitalInvoiceItem> Items => _items;

        public decimal SumByItems { get; set; }

        public string MCode { get; set; }

        public string MCodeEx { get; set; }

        public string LotNum { get; set; }
        #endregion


        /// <summary>
        /// Builds a new INVOICE from the number, dates, order and buyer fields only; sums, parties
        /// and line items are not copied onto it.
        /// </summary>
        INVOICE IInvoiceMethods.GetInvoice()
        {
            var res = new INVOICE
            {
                INCOMING_DATE = this.DOC_DATE,
                INCOMING_NUMBER = this.DOC_NUMBER,
                INCOMING_BILL_NUMBER = FACTURA,
                INCOMING_BILL_DATE = FACTURA_DATE,
                ORDER_NUMBER = ORDER_NUMBER,
                BUYER_FIO = BUYER_FIO,
                BUYER_PHONE = BUYER_PHONE,
                DATE_PAYMENT = PAY_DATE
            };
            return res;
        }
    }


    /// <summary>
    /// Класс описывает единицу позиции входящей накладной.
    /// </summary>
    public class GenericDbfInvoiceItem : IDigitalInvoiceItem, IInvoiceItemMethods, IDigitalInvoiceAddins
    {
        /// <summary>
        /// COST starts at zero, while RegisterPrice and Important start as null.
        /// </summary>
        public GenericDbfInvoiceItem()
        {
            this.COST = 0.00m;
            this.RegisterPrice = null;
            this.Important = null;
        }

        #region Свойства
        public string GOODS_CODE { get; set; }


        public string GOODS_NAME { get; set; }


        public string PRODUCER { get; set; }


        public string COUNTRY { get; set; }


        public decimal QUANTITY { get; set; }


        public decimal PRODUCER_PRICE { get; set; }


        public decimal SUPPLIER_PRICE { get; set; }


        public decimal SUPPLIER_PRICE_VAT { get; set; }


        public decimal SUPPLIER_VAT { get; set; }


        public decimal SUPPLIER_SUM { get; set; }


        public decimal SUPPLIER_SUM_VAT { get; set; }


        public decimal SUPPLIER_VAT_SUM { get; set; }


        public decimal SUPPLIER_ADPRICE { get; set; }

        public string BARCODE { get; set; }

        /// <summary>
        /// НОМЕР ТАМОЖЕННОЙ ДЕКЛАРАЦИИ
        /// </summary>
        public string CD_NUMBER { get; set; }

        /// <summary>
        /// НОМЕР СЕРИИ
        /// </summary>
        public string SERIA_NUMBER { get; set; }

        /// <summary>
        /// ДАТА ПРОИЗВОДСТВА
        /// </summary>
        public DateTime DATE_PRODUCTION { get; set; }

        /// <summary>
        /// ГОДЕН ДО
        /// </summary>
        public DateTime BEST_BEFORE { get; set; }

        /// <summary>
        /// НОМЕР СЕРТИФИКАТА
        /// </summary>
        public string CERT_NUMBER { get; set; }

        /// <summary>
        /// НАЗВАНИЕ ОРГАНА, ВЫДАВШЕГО СЕРТИФИКАТ
        /// </summary>
        public string CERT_ORGAN { get; set; }

        /// <summary>
        /// ДАТА НАЧАЛА ДЕЙСТВИЯ СЕРТИФИКАТА
        /// </summary>
        public DateTime CERT_DATE { get; set; }

        /// <summary>
        /// ДАТА ОКОНЧАНИЯ ДЕЙСТВИЯ СЕРТИФИКАТА
        /// </summary>
        public DateTime CERT_END_DATE { get; set; }

        /// <summary>
        /// КОРОБКА
        /// </summary>
        public string BOX { get; set; }

        public string GTIN { get; set; }

        public Boolean? IS_KIZ { get; set; }

        /// <summary>
        /// The setter is internal, so code outside this assembly can read the SGTIN list but cannot
        /// replace it.
        /// </summary>
        public List<ISGTIN> SGTINs { get; internal set; }

        string IDigitalInvoiceItem.GoodsCode
        {
            get { return this.GOODS_CODE; }
        }

        string IDigitalInvoiceItem.Goods
        {
            get { return this.GOODS_NAME; }
        }

        string IDigitalInvoiceItem.Manufacturer
        {
            get { return this.PRODUCER; }
        }

        string IDigitalInvoiceItem.Country
        {
            get { return this.COUNTRY; }
        }

        decimal IDigitalInvoiceItem.Quantity
        {
            get { return QUANTITY; }
        }

        string IDigitalInvoiceItem.Series
        {
            get { return SERIA_NUMBER; }
        }

        /// <summary>
        /// SupplierPrice returns the price with VAT, and SupplierPriceWithoutVat returns
        /// SUPPLIER_PRICE, the price without it.
        /// </summary>
        decimal IDigitalInvoiceItem.SupplierPrice
        {
            get { return SUPPLIER_PRICE_VAT; }
        }

        decimal IDigitalInvoiceItem.SupplierPriceWithoutVat
        {
            get { return SUPPLIER_PRICE; }
        }

        decimal IDigitalInvoiceItem.ManufacturerPriceWithoutVat
        {
            get { return PRODUCER_PRICE; }
        }

        bool? IDigitalInvoiceItem.IsKiz
        {
            get { return IS_KIZ; }
        }

        string IDigitalInvoiceItem.GTIN
        {
            get { return GTIN; }
        }

        public List<Kiz> Kizes { get; set; }

        /// <summary>
        /// Stays null until the first AddSupplierMargin call, so SupplierMargins yields null for an
        /// item with no margins added.
        /// </summary>
        private Dictionary<int, Tuple<decimal, decimal, decimal>> _supplierMargins;
        /// <summary>
        /// Starts at 1, so an item whose denominator is never set behaves as an unsplit package.
        /// </summary>
        private int _denominator = 1;

        IEnumerable<KeyValuePair<int, Tuple<decimal, decimal, decimal>>> IDigitalInvoiceItem.SupplierMargins => _supplierMargins;

        public string Barcode => BARCODE;

        public bool? Important { get; set; }
        public decimal? RegisterPrice { get; set; }

        public string REG_CERT_NAME { get; set; }

        public DateTime REG_CERT_DATE { get; set; }

        public string REG_CERT_ORGAN { get; set; }
        /// <summary>
        /// The setter turns 0 into 1, so the 1m/DENOMINATOR step in FillInvoiceItem never divides
        /// by zero; negative values are stored unchanged.
        /// </summary>
        public int DENOMINATOR
        {
            get { return _denominator; }
            set { _denominator =  value == 0 ? 1 : value; }
        }

        public decimal? PRICE_CL { get; set; }

        public decimal COST { get; set; }

        public long ID_AUCTION_ORDER { get; set; }

        public decimal SupplierVat => SUPPLIER_VAT;
        public DateTime? PRODUCER_RELEASE_DATE { get; set; }

        public DateTime? DATE_ENTER_CIRCULATION { get; set; }

        public string GKCode { get; set; }
        #endregion

        /// <summary>
        /// Margins are keyed by orderNum as a (price, percent, sum) tuple, and a repeated orderNum
        /// overwrites the earlier entry rather than adding a second one.
        /// </summary>
        public void AddSupplierMargin(int orderNum, decimal price, decimal percent, decimal sum)
        {
            if (_supplierMargins == null)
            {
                _supplierMargins = new Dictionary<int, Tuple<decimal, decimal, decimal>>();
            }

            _supplierMargins[orderNum] = Tuple.Create(price, percent, sum);
        }

        /// <summary>
        /// Only acts when BARCODE has non-blank text. It compares trimmed codes, skips null or
        /// blank entries in the goods list, and adds an untrimmed copy of BARCODE only when no
        /// match was found.
        /// </summary>
        void AddBarCode(GOODS g)
        {
            if (this.BARCODE != null && !String.IsNullOrEmpty(this.BARCODE.Trim()))
            {
                bool bc_found = false;
                foreach (BAR_CODE bc in g.BARCODELIST)
                {
                    if (bc != null && bc.CODE != null && !String.IsNullOrEmpty(bc.CODE.Trim()) && bc.CODE.Trim().Equals(BARCODE.Trim()))
                    {
                        bc_found = true;
                        break;
                    }
                }
                if (!bc_found)
                {
                    BAR_CODE bc = new BAR_CODE();
                    bc.ID_GOODS = g.ID_GOODS;
                    bc.CODE = this.BARCODE;
                    g.BARCODELIST.Add(bc);
                }
            }
        }

        /// <summary>
        /// A denominator of 1 or less selects the goods' base scaling ratio; a larger one asks for
        /// the ratio with that denominator, creating it if needed.
        /// </summary>
        private long GetScalingRatioId(long idGoods)
        {
            var sr_bl = ((SCALING_RATIO_BL) BLProvider.Instance.GetBL(typeof (SCALING_RATIO_BL)));
            return DENOMINATOR <= 1 
                ? sr_bl.FindBaseScalingRatio(idGoods) 
                : sr_bl.GetOrCreateScalingRatio(idGoods, DENOMINATOR);
        }

        /// <summary>
        /// Throws when no tax type with the given rate is found, so the caller never receives null.
        /// </summary>
        public TAX_TYPE GetTaxTypeId(decimal vatRate)
        {
            TAX_TYPE_BL tax_type_bl = (TAX_TYPE_BL)BLProvider.Instance.GetBL(typeof(TAX_TYPE_BL));

            TAX_TYPE tax_type = tax_type_bl.FindTaxTypeWithRate(vatRate, 1);

            if (tax_type == null)
                throw new Exception("В системе не зарегистрирована ставка НДС соответствующая указанным ценам поставщика.");

            return tax_type;
        }


        /// <summary>
        /// Reads item.ID_GOODS to pick the scaling ratio, so the caller must set the goods id on
        /// the item before calling this.
        /// </summary>
        void IInvoiceItemMethods.FillInvoiceItem(INVOICE_ITEM item, long idSeries, Guid idRegCert)
        {
            item.ID_SERIES = idSeries;
            item.ID_REG_CERT_GLOBAL = idRegCert;
            item.ID_SCALING_RATIO = GetScalingRatioId(item.ID_GOODS);
            item.PRODUCER_PRICE = this.PRODUCER_PRICE;
            item.QUANTITY = this.QUANTITY;
            item.SUPPLIER_PRICE = this.SUPPLIER_PRICE;
            item.SUPPLIER_PRICE_VAT = this.SUPPLIER_PRICE_VAT;
            item.SUPPLIER_SUM = this.SUPPLIER_SUM;
            item.SUPPLIER_SUM_VAT = this.SUPPLIER_SUM_VAT;
            item.SUPPLIER_VAT = this.SUPPLIER_VAT;
            item.CODE_SUP = this.GOODS_CODE;
            item.SUPPLIER_VAT_SUM = this.SUPPLIER_VAT_SUM;
            item.SUPPLIER_ADPRICE = this.SUPPLIER_ADPRICE;

            // BAR_CODE and GTD_NUMBER are only written when the source text is non-blank, so any
            // values already on the item are otherwise kept.
            if (this.BARCODE != null && !String.IsNullOrEmpty(this.BARCODE.Trim()))
            {
                item.BAR_CODE = this.BARCODE;
            }

            if (this.CD_NUMBER != null && !String.IsNullOrEmpty(this.CD_NUMBER.Trim()))
            {
                item.GTD_NUMBER = this.CD_NUMBER;
            }

            item.BOX = this.BOX;

            // A missing PRICE_CL gives a retail price of zero.
            item.RETAIL_PRICE_VAT = this.PRICE_CL ?? 0.0m;

            item.DENOMINATOR = this.DENOMINATOR;

            // For a split package, the supplier sum is worked out again from the unit price and
            // overwrites the copied SUPPLIER_SUM, so this step must follow that copy. For example,
            // price 120, DENOMINATOR 10 and QUANTITY 3 give 120 × 0.1 × 3 = 36.
            if (this.DENOMINATOR > 1)
            {
                item.SUPPLIER_SUM = item.SUPPLIER_PRICE*(1m/DENOMINATOR)*item.QUANTITY;
            }

            item.COST = this.COST;
            item.ID_AUCTION_ORDER = this.ID_AUCTION_ORDER;
        }

        /// <summary>
        /// The only change made to the goods is adding this line's barcode when it is missing.
        /// </summary>
        public void FillGoods(GOODS g)
        {
            AddBarCode(g);
        }

        /// <summary>
        /// Each call builds a new SERIES with exactly one certificate taken from the CERT fields,
        /// even when those fields are empty or hold default dates.
        /// </summary>
        public SERIES GetSeries(long idGoods)
        {
            SERIES series = new SERIES();
            series.ID_GOODS = idGoods;
            series.SERIES_NUMBER = this.SERIA_NUMBER;
            series.DATE_PRODUCTION = this.DATE_PRODUCTION;
            series.BEST_BEFORE = this.BEST_BEFORE;

            ralraRex.CommonEx.Series.New.BusinessObject.CERTIFICATE certificate = new CERTIFICATE();
            certificate.CERT_DATE = this.CERT_DATE;
            certificate.CERT_END_DATE = this.CERT_END_DATE;
            certificate.CERT_NUMBER = this.CERT_NUMBER;
            certificate.ISSUED_BY = this.CERT_ORGAN;

            series.Certificates.Add(certificate);

            return series;
        }

        /// <summary>
        /// Returns null when REG_CERT_NAME is null or only whitespace. Otherwise it returns a new
        /// REG_CERT whose date and organ are copied as they are.
        /// </summary>
        public REG_CERT GetRegCert()
        {
            var regCertName = REG_CERT_NAME ?? String.Empty;
            if (!String.IsNullOrEmpty(regCertName.Trim()))
            {
                REG_CERT regCert = new REG_CERT();
                regCert.NAME = this.REG_CERT_NAME;
                regCert.DATE = this.REG_CERT_DATE;
                regCert.ORGAN = this.REG_CERT_ORGAN;

                return regCert;
            }
            else
            {
                return null;
            }
        }
    }


    /// <summary>
    /// DOC_NUMBER and DOC_DATE are static, so one pair of search values is shared by every caller
    /// and must be set before Find is used. Find itself has the shape of a
    /// Predicate&lt;GenericDbfInvoice&gt;.
    /// </summary>
    public class GenericDbfInvoiceUtils
    {
        public static string DOC_NUMBER;
        public static DateTime DOC_DATE;

        public static bool Find(GenericDbfInvoice invoice)
        {
            // A null invoice never matches.
            if (invoice == null)
                return false;

            // The number is compared with case-sensitive ordinal string equality, and the date
            // must match exactly, including its time part.
            return (invoice.DOC_NUMBER == DOC_NUMBER && invoice.DOC_DATE == DOC_DATE);
        }
    }

}
