/*
 * Holds one line of a digital invoice read from a DataRow and turns it into the host system's
 * objects. The constructor copies named columns into fields, passes the country through
 * CountryNameTranslate, and tolerates failure on the marking flag and GTIN. A caller uses the
 * instance to build a SERIES with its certificate, a REG_CERT and a barcode entry on a GOODS, and
 * to fill an INVOICE_ITEM whose ID_GOODS must already be set, because the scaling ratio is looked
 * up by it. Tax types are resolved by rate through a business-logic object fetched from
 * BLProvider.
 */
using System;
using System.Data;
using System.Collections.Generic;

using ralraRex.Common;
using ralraRex.CommonEx.Series.New.BusinessObject;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Dictionary.Server;
using ralraRex.Kiz.Extensions.Markings;

namespace BrameRio
{
    public class BrameRioItem : IDigitalInvoiceItem, ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces.IInvoiceItemMethods
    {
        #region IDigitalInvoiceItem Members

        public DateTime RegLabDate
        {
            get { return regLabDate; }
            set { regLabDate = value; }
        }
        DateTime regLabDate;

        public decimal RegLabNumber
        {
            get { return regLabNumber; }
            set { regLabNumber = value; }
        }
        decimal regLabNumber;

        public string GoodsCode
        {
            get { return goodsCode; }
            set { goodsCode = value; }
        }
        string goodsCode;

        public string Goods
        {
            get { return goods; }
            set { goods = value; }
        }
        string goods;

        public string Manufacturer
        {
            get { return manufacturer; }
            set { manufacturer = value; }
        }
        string manufacturer;

        public string Country
        {
            get { return country; }
            set { country = value; }
        }
        string country;

        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
        decimal quantity;

        public DateTime RegisterDate
        {
            get { return registerDate; }
            set { registerDate = value; }
        }
        DateTime registerDate;

        /// <summary>
        /// The setter turns null into 0, so the getter, which widens the stored decimal, never
        /// returns null; a missing price and a zero price look the same.
        /// </summary>
        public decimal? RegisterPrice
        {
            get { return registerPrice; }
            set { registerPrice = value.HasValue ? value.Value : 0m; }
        }
        decimal registerPrice;

        public decimal SupplierPriceWithoutVat
        {
            get { return supplierPriceWithoutVat; }
            set { supplierPriceWithoutVat = value; }
        }
        decimal supplierPriceWithoutVat;

        public decimal ManufacturerPriceWithoutVat
        {
            get { return producerPrice; }
        }
        /// <summary>
        /// Filled from CENA_Z and exposed only through the read-only ManufacturerPriceWithoutVat.
        /// </summary>
        decimal producerPrice;

        /// <summary>
        /// Returns the same value as BarCode; both read barCode.
        /// </summary>
        public string Barcode
        {
            get { return this.BarCode; }
        }

        /// <summary>
        /// The getter does not return what the setter stored: on every read it recomputes the flag
        /// from registerPrice and writes it back into important. For example, a CENA_R of 0 gives
        /// false and 125.50 gives true.
        /// </summary>
        public bool? Important
        {
            get
            {
                return important = (this.registerPrice == 0M ? 0 : 1) != 0;
            }
            set { important = value; }
        }
        bool? important = null;

        public decimal SupplierVat
        {
            get { return supplierVat; }
            set { supplierVat = value; }
        }
        decimal supplierVat;

        public decimal SupplierVatSum
        {
            get { return supplierVatSum; }
            set { supplierVatSum = value; }
        }
        decimal supplierVatSum;

        public decimal SupplierSumVat
        {
            get { return supplierSumVat; }
            set { supplierSumVat = value; }
        }
        decimal supplierSumVat;

        public string Series
        {
            get { return series; }
            set { series = value; }
        }
        string series;

        /// <summary>
        /// Adds VAT to the net price: with CENA 100 and NDS 20, 100 * 20 / 100 + 100 = 120. It is
        /// computed on each read and has no setter, so it follows later changes to either field.
        /// </summary>
        public decimal SupplierPrice
        {
            get
            {
                return supplierPriceWithoutVat * supplierVat / 100M +
                    supplierPriceWithoutVat;
            }
        }

        public string CertNumber
        {
            get { return certNumber; }
            set { certNumber = value; }
        }
        string certNumber;

        public DateTime CertDate
        {
            get { return certDate; }
            set { certDate = value; }
        }
        DateTime certDate;

        public DateTime CertEndDate
        {
            get { return certEndDate; }
            set { certEndDate = value; }
        }
        DateTime certEndDate;

        public string CertOrgan
        {
            get { return certOrgan; }
            set { certOrgan = value; }
        }
        string certOrgan;

        public string CertOwn
        {
            get { return certOwn; }
            set { certOwn = value; }
        }
        string certOwn;

        public DateTime BestBefore
        {
            get { return bestBefore; }
            set { bestBefore = value; }
        }
        DateTime bestBefore;

        public string GtdNumber
        {
            get { return gtdNumber; }
            set { gtdNumber = value; }
        }
        string gtdNumber;

        public string BarCode
        {
            get { return barCode; }
            set { barCode = value; }
        }
        string barCode;

        /// <summary>
        /// Always null; this format supplies no margins.
        /// </summary>
        public IEnumerable<KeyValuePair<int, Tuple<decimal, decimal, decimal>>> SupplierMargins
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Left null when reading MDLPMARKED throws in the constructor.
        /// </summary>
        public bool? IsKiz
        {
            get { return isKiz; }
            set { isKiz = value; }
        }
        bool? isKiz;

        public string GTIN
        {
            get { return gtin; }
            set { gtin = value; }
        }
        string gtin;

        public DateTime? PRODUCER_RELEASE_DATE
        {
            get { return producer_release_date; }
            set { producer_release_date = value; }
        }
        DateTime? producer_release_date;

        List<ISGTIN> sgtins;

        /// <summary>
        /// Not set by the constructor, so it is null until code in the same assembly assigns it
        /// through the internal setter.
        /// </summary>
        List<Kiz> kizes;
        public List<Kiz> Kizes { get => kizes; internal set => kizes = value; }

        public string GKCode { get => gkCode; set => gkCode = value; }
        string gkCode;

        #endregion

        /// <summary>
        /// Any exception raised while reading the ordinary columns propagates, and no item is
        /// created. Only MDLPMARKED and GTIN are read inside try blocks, so their failures leave
        /// isKiz and gtin null. The country is replaced by its mapped name when
        /// CountryNameTranslate knows one; otherwise it is kept unchanged.
        /// </summary>
        public BrameRioItem(DataRow row)
        {
            //d.NN
            goodsCode = Utils.GetString(row, "NN");
            //d.NP
            goods = Utils.GetString(row, "NP");
            //d.NAME_PRO
            manufacturer = Utils.GetString(row, "NAME_PRO");
            //d.NAME_COU
            country = CountryNameTranslate.Translate(Utils.GetString(row, "NAME_COU"));
            //d.KOL
            quantity = Utils.GetDecimal(row, "KOL");
            //d.DATA_R
            registerDate = Utils.GetDate(row, "DATA_R");
            //d.CENA_R
            registerPrice = Utils.GetDecimal(row, "CENA_R");
            //d.CENA
            supplierPriceWithoutVat = Utils.GetDecimal(row, "CENA");
            //d.CENA_Z
            producerPrice = Utils.GetDecimal(row, "CENA_Z");
            //d.NDS
            supplierVat = Utils.GetDecimal(row, "NDS");
            //d.SUM_NDS
            supplierVatSum = Utils.GetDecimal(row, "SUM_NDS");
            //d.SUMMA
            supplierSumVat = Utils.GetDecimal(row, "SUMMA");
            //d.SERIY
            series = Utils.GetString(row, "SERIY");
            //d.NOM_SERT
            certNumber = Utils.GetString(row, "NOM_SERT");
            //d.DAT_SERT
            certDate = Utils.GetDate(row, "DAT_SERT");
            //d.GOD_SERT
            certEndDate = Utils.GetDate(row, "GOD_SERT");
            //d.ORG_SERT
            certOrgan = Utils.GetString(row, "ORG_SERT");
            //d.OWN_SERT
            certOwn = Utils.GetString(row, "OWN_SERT");
            //d.DG
            bestBefore = Utils.GetDate(row, "DG");
            //d.DECL
            gtdNumber = Utils.GetString(row, "DECL");
            //d.BARCOD
            barCode = Utils.GetString(row, "BARCOD");
            //d.N_SERT_M
            RegLabNumber = Utils.GetDecimal(row, "N_SERT_M");
            //d.D_SERT_M
            RegLabDate = Utils.GetDate(row, "D_SERT_M");

            //d.MDLPMARKED
            try { isKiz = Utils.GetBool(row, "MDLPMARKED"); }
            catch (Exception) { }

            //d.GTIN
            try { gtin = Utils.GetString(row, "GTIN"); }
            catch (Exception) { }

            // The release date is never taken from the row and always starts null.
            producer_release_date = null;
        }
        
        /// <summary>
        /// Writes the caller's resolved identifiers into the given item, then the quantity, prices,
        /// VAT values, barcode and GTD number. The register price, series text and certificate data
        /// are not written here.
        /// </summary>
        public void FillInvoiceItem(INVOICE_ITEM item, long idSeries, Guid idRegCert)
        {
            // идентификатор регистрационного сертификата
            item.ID_REG_CERT_GLOBAL = idRegCert;
            // идентификатор серии товара
            item.ID_SERIES = idSeries;

            // Reads item.ID_GOODS as it is at this moment, so the goods id must be on the item
            // before the call; otherwise the lookup runs for whatever value it holds, such as 0.
            item.ID_SCALING_RATIO = GetScalingRatioId(item.ID_GOODS);

            /// {@ Количество
            // количество
            item.QUANTITY = quantity;
            /// @}

            item.SUPPLIER_PRICE = this.SupplierPriceWithoutVat;

            item.PRODUCER_PRICE = this.ManufacturerPriceWithoutVat;

            // SUPPLIER_SUM_VAT takes the row's SUMMA, SUPPLIER_VAT the NDS rate and
            // SUPPLIER_VAT_SUM the SUM_NDS amount, each copied without recomputation.
            item.SUPPLIER_SUM_VAT = SupplierSumVat;
            item.SUPPLIER_VAT = SupplierVat;
            item.SUPPLIER_VAT_SUM = supplierVatSum;

            item.BAR_CODE = this.BarCode;

            item.GTD_NUMBER = this.GtdNumber;
        }

        private long GetScalingRatioId(long idGoods)
        {
            // Fetches the business-logic object from the shared BLProvider instance; the cast
            // throws InvalidCastException if the provider returns another type.
            var bl = (SCALING_RATIO_BL)BLProvider.Instance.GetBL(typeof(SCALING_RATIO_BL));

            return bl.FindBaseScalingRatio(idGoods);
        }

        /// <summary>
        /// Throws instead of returning null when no tax type matches vatRate, so callers get either
        /// a tax type or an exception.
        /// </summary>
        public TAX_TYPE GetTaxTypeId(decimal vatRate)
        {
            TAX_TYPE tax = ((TAX_TYPE_BL)BLProvider.Instance.GetBL(typeof(TAX_TYPE_BL))).FindTaxTypeWithRate(vatRate, 1M);
            if (tax != null)
            {
                return tax;
            }
            throw new Exception("В системе не зарегистрирована ставка НДС соответствующая указанным ценам поставщика.");
        }

        /// <summary>
        /// Appends a new BAR_CODE carrying this line's barcode to the goods' existing list. Nothing
        /// checks for a duplicate, so each call adds another entry, and an empty or null barcode is
        /// added as well.
        /// </summary>
        public void FillGoods(GOODS g)
        {
            System.Collections.ArrayList list = g.BARCODELIST;
            BAR_CODE item = new BAR_CODE();
            item.ID_GOODS = g.ID_GOODS;
            item.CODE = this.BarCode;
            list.Add(item);
        }

        /// <summary>
        /// Builds a new SERIES for idGoods with the row's series number and expiry date, and
        /// attaches exactly one CERTIFICATE made from the five certificate fields.
        /// </summary>
        public SERIES GetSeries(long idGoods)
        {
            CERTIFICATE ce = new CERTIFICATE();
            ce.CERT_DATE = certDate;
            ce.CERT_END_DATE = certEndDate;
            ce.CERT_NUMBER = certNumber;
            ce.ISSUED_BY = certOrgan;
            ce.CERT_OWN = certOwn;
            SERIES s = new SERIES();
            s.ID_GOODS = idGoods;
            s.SERIES_NUMBER = series;
            s.BEST_BEFORE = bestBefore;
            s.Certificates.Add(ce);
            return s;
        }

        /// <summary>
        /// NAME is the decimal N_SERT_M turned into text with the current culture, so 12345 becomes
        /// "12345", while a fractional number takes the culture's decimal separator; DATE is
        /// D_SERT_M.
        /// </summary>
        public REG_CERT GetRegCert()
        {
            REG_CERT r = new REG_CERT();
            r.DATE = regLabDate;
            r.NAME = regLabNumber.ToString();
            return r;
        }
    }
}
