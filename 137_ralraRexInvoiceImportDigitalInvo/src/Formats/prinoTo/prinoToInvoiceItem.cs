/*
 * Holds one invoice line as read from the XML format and turns it into database objects for
 * import. The upper-case properties are filled by the reader. The mixed-case read-only properties
 * expose the same backing fields under the common invoice item interface's names. FillInvoiceItem
 * copies prices, sums, VAT, barcode and customs number onto an INVOICE_ITEM and resolves a scaling
 * ratio, creating the ratio and its unit when none exist. GetSeries builds an unsaved series
 * carrying the line's certificates. FillGoods leaves the goods object untouched, and GetRegCert
 * and SupplierMargins return null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ralraRex.Common;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.prinoTo
{
    /// <summary>
    /// Строка накладной
    /// </summary>
    public class prinoToInvoiceItem : DigitalInvoiceItemBase, ralraRex.Common.DigitalInvoice.Interfaces.IDigitalInvoiceItem, IInvoiceItemMethods
    {
        /// <summary>
        /// Together with the goods id, numerator and denominator form the search key in
        /// GetOrCreateScalingRatio. unit_name matters only when a new ratio has to be created.
        /// </summary>
        protected int numerator;

        public int NUMERATOR
        {
            get { return numerator; }
            set { numerator = value; }
        }

        protected int denominator;

        public int DENOMINATOR
        {
            get { return denominator; }
            set { denominator = value; }
        }

        protected string unit_name;

        public string UNIT_NAME
        {
            get { return unit_name; }
            set { unit_name = value; }
        }

        protected string goods;

        public string GOODS
        {
            get { return goods; }
            set { goods = value; }
        }

        protected string goods_code;

        public string GOODS_CODE
        {
            get { return goods_code; }
            set { goods_code = value; }
        }

        protected string producer;

        public string PRODUCER
        {
            get { return producer; }
            set { producer = value; }
        }

        protected string country;

        public string COUNTRY
        {
            get { return country; }
            set { country = value; }
        }

        protected bool important;
        public bool IMPORTANT
        {
            get { return important; }
            set { important = value; }
        }

        protected decimal register_price;
        public decimal REGISTER_PRICE
        {
            get { return register_price; }
            set { register_price = value; }
        }

        protected DateTime registration_date;
        public DateTime REGISTRATION_DATE
        {
            get { return registration_date; }
            set { registration_date = value; }
        }

        protected decimal quantity;
        public decimal QUANTITY
        {
            get { return quantity; }
            set { quantity = value; }
        }

        protected decimal producer_price;

        public decimal PRODUCER_PRICE
        {
            get { return producer_price; }
            set { producer_price = value; }
        }

        protected decimal supplier_vat_per_unit;
        public decimal SUPPLIER_VAT_PER_UNIT
        {
            get { return supplier_vat_per_unit; }
            set { supplier_vat_per_unit = value; }
        }

        protected decimal supplier_adprice;
        public decimal SUPPLIER_ADPRICE
        {
            get { return supplier_adprice; }
            set { supplier_adprice = value; }
        }

        protected decimal supplier_price;

        public decimal SUPPLIER_PRICE
        {
            get { return supplier_price; }
            set { supplier_price = value; }
        }

        protected decimal supplier_vat;
        public decimal SUPPLIER_VAT
        {
            get { return supplier_vat; }
            set { supplier_vat = value; }
        }

        protected decimal supplier_price_vat;

        public decimal SUPPLIER_PRICE_VAT
        {
            get { return supplier_price_vat; }
            set { supplier_price_vat = value; }
        }

        protected decimal supplier_sum;

        public decimal SUPPLIER_SUM
        {
            get { return supplier_sum; }
            set { supplier_sum = value; }
        }

        protected decimal supplier_vat_sum;

        public decimal SUPPLIER_VAT_SUM
        {
            get { return supplier_vat_sum; }
            set { supplier_vat_sum = value; }
        }

        protected decimal supplier_sum_vat;

        public decimal SUPPLIER_SUM_VAT
        {
            get { return supplier_sum_vat; }
            set { supplier_sum_vat = value; }
        }

        protected decimal retail_adprice;
        public decimal RETAIL_ADPRICE
        {
            get { return retail_adprice; }
            set { retail_adprice = value; }
        }

        protected decimal retail_price;
        public decimal RETAIL_PRICE
        {
            get { return retail_price; }
            set { retail_price = value; }
        }

        protected decimal retail_vat;
        public decimal RETAIL_VAT
        {
            get { return retail_vat; }
            set { retail_vat = value; }
        }

        protected decimal retail_price_vat;
        public decimal RETAIL_PRICE_VAT
        {
            get { return retail_price_vat; }
            set { retail_price_vat = value; }
        }
        protected decimal retail_sum;
        public decimal RETAIL_SUM
        {
            get { return retail_sum; }
            set { retail_sum = value; }
        }

        protected decimal retail_vat_sum;
        public decimal RETAIL_VAT_SUM
        {
            get { return retail_vat_sum; }
            set { retail_vat_sum = value; }
        }

        protected decimal retail_sum_vat;
        public decimal RETAIL_SUM_VAT
        {
            get { return retail_sum_vat; }
            set { retail_sum_vat = value; }
        }

        protected string series_number;
        public string SERIES_NUMBER
        {
            get { return series_number; }
            set { series_number = value; }
        }

        /// <summary>
        /// Copied with series_number onto the series built by GetSeries.
        /// </summary>
        protected DateTime best_before;
        public DateTime BEST_BEFORE
        {
            get { return best_before; }
            set { best_before = value; }
        }

        protected string gtd_number;
        public string GTD_NUMBER
        {
            get { return gtd_number; }
            set { gtd_number = value; }
        }

        protected string bar_code;
        public string BAR_CODE
        {
            get { return bar_code; }
            set { bar_code = value; }
        }

        /// <summary>
        /// Сертификаты
        /// </summary>
        protected List<prinoToCert> certificates = new List<prinoToCert>();

        /// <summary>
        /// Сертификаты
        /// </summary>
        public List<prinoToCert> Certificates
        {
            // Only a getter is exposed. The list is created with the item, so the reader adds to
            // it rather than assigning a new one.
            get { return certificates; }
        }

        /// <summary>
        /// Код товара в каталоге поставщика
        /// </summary>
        public string GoodsCode
        {
            get { return this.GOODS_CODE; }
        }

        /// <summary>
        /// Наименование и форма
        /// </summary>
        public string Goods
        {
            get { return this.goods; }
        }

        /// <summary>
        /// Производитель
        /// </summary>
        public string Manufacturer
        {
            get { return this.producer; }
        }

        /// <summary>
        /// Страна
        /// </summary>
        public string Country
        {
            get { return this.country; }
        }

        /// <summary>
        /// Количество
        /// </summary>
        public decimal Quantity
        {
            get { return this.quantity; }
        }

        /// <summary>
        /// Серия
        /// </summary>
        public string Series
        {
            get { return this.SERIES_NUMBER; }
        }

        /// <summary>
        /// Цена за упаковку с НДС
        /// </summary>
        public decimal SupplierPrice
        {
            // The two supplier prices are easy to confuse. SupplierPrice returns
            // SUPPLIER_PRICE_VAT, the price including VAT, while SupplierPriceWithoutVat below
            // returns SUPPLIER_PRICE.
            get { return this.SUPPLIER_PRICE_VAT; }
        }

        /// <summary>
        ///  Цена поставщика без НДС
        /// </summary>
        public decimal SupplierPriceWithoutVat
        {
            get { return this.SUPPLIER_PRICE; }
        }

        public decimal ManufacturerPriceWithoutVat
        {
            get { return this.PRODUCER_PRICE; }
        }

        public string Barcode
        {
            get { return this.bar_code; }
        }

        /// <summary>
        /// Typed as bool? for the interface, but the backing field is a plain bool, so the result
        /// is only ever true or false, never null.
        /// </summary>
        public bool? Important
        {
            get { return this.important; }
        }

        /// <summary>
        /// Never null despite the nullable type; an unset price reads as 0.
        /// </summary>
        public decimal? RegisterPrice
        {
            get { return this.register_price; }
        }

        /// <summary>
        /// No margins are provided for this format. The getter returns null, not an empty sequence,
        /// so callers must check for null before enumerating.
        /// </summary>
        public IEnumerable<KeyValuePair<int, Tuple<decimal, decimal, decimal>>> SupplierMargins
        {
            get { return null; }
        }

        /// <summary>
        /// Returns the supplier_vat field, not SUPPLIER_VAT_PER_UNIT or SUPPLIER_VAT_SUM.
        /// </summary>
        public decimal SupplierVat
        {
            get {  return this.supplier_vat; }
        }

        /// <summary>
        /// The XML reader always assigns this from IS_KIZ. A null value can only come from an item
        /// built elsewhere.
        /// </summary>
        public bool? IsKiz { get; set; }

        /// <summary>
        /// Stays null when the reader found DateTime.MinValue. FillInvoiceItem writes it to the row
        /// only when it has a value.
        /// </summary>
        public DateTime? PRODUCER_RELEASE_DATE { get; set; }
        public string GTIN { get; set; }

        /// <summary>
        /// Маркировочные коды
        /// </summary>
        public List<Common.DigitalInvoice.Interfaces.Kiz> Kizes { get; set; }
        public string GKCode { get; set; }

        /// <summary>
        /// ISG and PROTECT_CODE are copied unchanged onto the invoice row by FillInvoiceItem.
        /// </summary>
        public decimal ISG { get; set; }
        public string PROTECT_CODE { get; set; }

        

        /// <summary>
        /// Ищет пересчетный коэффициент в базе. Если не найден - сохраняет его.
        /// </summary>
        /// <returns>Идентификатор пересчетного коэффициента, который нужно подставить в строку инвойса</returns>
        private long GetOrCreateScalingRatio( long goods, int numerator, int denominator, string unit_name )
        {
            // Existing ratios are matched by goods id, numerator and denominator only; the unit
            // name plays no part in matching.
            SCALING_RATIO_BL bl = ( SCALING_RATIO_BL )BLProvider.Instance.GetBL( typeof( SCALING_RATIO_BL ) );
            ArrayList list = ( ArrayList )bl.GetList( new ralraRex.Common.Params.ParamSet( "ID_GOODS", goods ).And( "NUMERATOR", numerator ).And( "DENOMINATOR", denominator ) );
            if ( list != null && list.Count > 0 )
            {
                // A single match is returned even if it is marked deleted. With several matches,
                // the first whose DATE_DELETED is DateTime.MinValue wins, and if all are deleted
                // the first in the list is used. Example: matches [deleted id 7, active id 9]
                // return 9.
                if( list.Count == 1 )
                    return ( ( SCALING_RATIO )list[ 0 ] ).ID_SCALING_RATIO;
                foreach( SCALING_RATIO sr in list )
                    if( sr.DATE_DELETED == DateTime.MinValue )
                        return sr.ID_SCALING_RATIO;
                return ( ( SCALING_RATIO )list[ 0 ] ).ID_SCALING_RATIO;
            }

            // No match was found, so a new ratio is built for this goods id. Its unit is resolved
            // by short name before the ratio is saved.
            SCALING_RATIO ratio = new SCALING_RATIO
            {
                NUMERATOR = numerator,
                DENOMINATOR = denominator,
                ID_GOODS = goods
            };

            UNIT_BL ubl = ( UNIT_BL )BLProvider.Instance.GetBL( typeof( UNIT_BL ) );
            // Single quotes are doubled so a name like pc's stays inside the filter literal. A
            // null name searches for an empty short name.
            ArrayList listUnit = ubl.List( string.Format( "SHORT_NAME = '{0}'", ( unit_name ?? string.Empty ).Replace( "'", "''" ) ) );
            if ( listUnit != null && listUnit.Count > 0 )
            {
                // If several units share the short name, the first one returned is taken.
                ratio.ID_UNIT = ( ( UNIT )listUnit[ 0 ] ).ID_UNIT;
            }
            else
            {
                // No unit was found, so a new one is created with the name as both short and full
                // name. The id returned by Save goes onto the ratio.
                UNIT unit = new UNIT
                {
                    SHORT_NAME = unit_name,
                    NAME = unit_name
                };
                ratio.ID_UNIT = ubl.Save( unit );
            }

            // The id returned by Save is the ratio id that FillInvoiceItem places on the invoice
            // row.
            return bl.Save( ratio );
        }

        /// <summary>
        /// Преобразует строку Инвойса в объект для записи в базу.  
        /// </summary>
        /// <param name="item">Переменная для заполнения</param>
        public void FillInvoiceItem( INVOICE_ITEM item, long idSeries, Guid idRegCert )
        { 
            // item.ID_GOODS is read here, so the caller must set the matched goods first;
            // otherwise the ratio is found or created for whatever id the row already holds. This
            // call may write new UNIT and SCALING_RATIO rows.
            item.ID_SCALING_RATIO = GetOrCreateScalingRatio( item.ID_GOODS, numerator, denominator, unit_name );

            item.QUANTITY = this.quantity;
            item.PRODUCER_PRICE = this.producer_price;
            item.SUPPLIER_VAT_PER_UNIT = this.supplier_vat_per_unit;
            item.SUPPLIER_ADPRICE = this.supplier_adprice;
            item.SUPPLIER_PRICE = this.supplier_price;
            item.SUPPLIER_VAT = this.supplier_vat;
            item.SUPPLIER_PRICE_VAT = this.supplier_price_vat;
            item.SUPPLIER_SUM = this.supplier_sum;
            item.SUPPLIER_VAT_SUM = this.supplier_vat_sum;
            item.SUPPLIER_SUM_VAT = this.supplier_sum_vat;
            item.RETAIL_ADPRICE = this.retail_adprice;
            item.RETAIL_PRICE = this.retail_price;
            item.RETAIL_VAT = this.retail_vat;
            item.RETAIL_PRICE_VAT = this.retail_price_vat;
            item.RETAIL_SUM = this.retail_sum;
            item.RETAIL_VAT_SUM = this.retail_vat_sum;
            item.RETAIL_SUM_VAT = this.retail_sum_vat;
            // The row's VAT is taken from the retail VAT, not from the supplier VAT.
            item.VAT = item.RETAIL_VAT;

            item.GTD_NUMBER = this.gtd_number;
            // The line's barcode is stored as the internal barcode.
            item.INTERNAL_BARCODE = this.bar_code;

            // Series and registration certificate ids come from the caller rather than from this
            // line.
            item.ID_SERIES = idSeries;
            item.ID_REG_CERT_GLOBAL = idRegCert;

            item.ISG = ISG;
            item.PROTECT_CODE = PROTECT_CODE;
            // When no release date was read, the row keeps whatever release date it already had.
            if ( this.PRODUCER_RELEASE_DATE.HasValue )
            {
                item.PRODUCER_RELEASE_DATE = this.PRODUCER_RELEASE_DATE.Value;
            }
        }

        /// <summary>
        /// Заполняет информацию о товара для поиска/типизации.
        /// </summary>
        /// <param name="g">Переменная, которую необходимо заполнить</param>
        public void FillGoods( GOODS g )
        {
        }

        /// <summary>
        /// Получает объект Серия
        /// </summary>
        /// <param name="idGoods">идентификатор товара</param>
        /// <returns>объект серия</returns>
        public CommonEx.Series.New.BusinessObject.SERIES GetSeries( long idGoods )
        {
            //получает информацию о серии
            CommonEx.Series.New.BusinessObject.SERIES series = new CommonEx.Series.New.BusinessObject.SERIES
                {
                    SERIES_NUMBER = series_number,
                    BEST_BEFORE = best_before,
                    ID_GOODS = idGoods
                };
            
            //заполняем сертификаты
            foreach ( prinoToCert certificate in certificates )
            {
                // Each line certificate becomes a series certificate, with CERT_ORGAN mapped to
                // ISSUED_BY and both dates copied as read.
                CommonEx.Series.New.BusinessObject.CERTIFICATE cert = new CommonEx.Series.New.BusinessObject.CERTIFICATE
                {
                    CERT_NUMBER = certificate.CERT_NUMBER,
                    ISSUED_BY = certificate.CERT_ORGAN,
                    CERT_DATE = certificate.CERT_DATE,
                    CERT_END_DATE = certificate.CERT_END_DATE
                    
                };
                series.Certificates.Add( cert );
            }
            
            // The series is only built here, not saved; persisting it is left to the caller.
            return series;
        }

        public CommonEx.Series.New.BusinessObject.REG_CERT GetRegCert()
        {
            // No registration certificate is built for this format, so callers always receive
            // null.
            return null;
        }
    }
}
