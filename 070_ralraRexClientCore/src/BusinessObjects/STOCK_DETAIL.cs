/*
 * Business object for one stock detail record: a lot in a store with its goods, contractor, unit,
 * prices, quantities, series and dates. Each public property is marked TableField and simply reads
 * or writes its own private field, with no computation or validation. String fields start empty
 * and date fields start null, so a new object shows blanks rather than nulls until it is filled.
 */
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using System;

namespace ralraRex.Client.Core.BusinessObjects
{
    public class STOCK_DETAIL : BusinessObject

    {
        #region  Свойства
        /// <summary>
        /// Numeric fields default to zero until set.
        /// </summary>
        private long idLot;
        private long idStore;
        private long idGoods;
        private long idContractor;
        private long idScalingRatio;
        private decimal lotPriceVat;
        private decimal accessible;
        private long idStockDetail;
        private long idUnit;
        private decimal priceProducer;
        private decimal lotPriceSupplierVat;
        private decimal lotPrice;
        private decimal remains;
        private decimal reserve;
        
        [TableField] public long ID_STOCK_DETAIL { get => idStockDetail; set => idStockDetail = value; }
        [TableField] public long ID_LOT { get => idLot; set => idLot = value; }
        [TableField] public long ID_STORE { get => idStore; set => idStore = value; }
        [TableField] public long ID_GOODS { get => idGoods; set => idGoods = value; }
        [TableField] public long ID_CONTRACTOR { get => idContractor; set => idContractor = value; }
        /// <summary>
        /// ID_LOT_STRING and ID_LOT_BARCODE are stored text values, independent of the numeric
        /// ID_LOT.
        /// </summary>
        [TableField] public string ID_LOT_STRING { get => idLotString; set => idLotString = value; }
        [TableField] public string ID_LOT_BARCODE { get => idLotBarcode; set => idLotBarcode = value; }
        [TableField] public long ID_SCALING_RATIO { get => idScalingRatio; set => idScalingRatio = value; }
        [TableField] public long ID_UNIT { get => idUnit; set => idUnit = value; }
        [TableField] public string UNIT_NAME { get => unitName; set => unitName = value; }
        [TableField] public decimal PRICE_PRODUCER { get => priceProducer; set => priceProducer = value; }
        [TableField] public decimal LOT_PRICE_SUPPLIER_VAT { get => lotPriceSupplierVat; set => lotPriceSupplierVat = value; }
        [TableField] public decimal LOT_PRICE { get => lotPrice; set => lotPrice = value; }
        [TableField] public decimal LOT_PRICE_VAT { get => lotPriceVat; set => lotPriceVat = value; }
        /// <summary>
        /// REMAINS, RESERVE and ACCESSIBLE are three separate stored values. ACCESSIBLE is not
        /// derived here from the other two, so whoever fills the object must keep them consistent.
        /// </summary>
        [TableField] public decimal REMAINS { get => remains; set => remains = value; }
        [TableField] public decimal RESERVE { get => reserve; set => reserve = value; }
        /// <summary>
        /// ACCESSIBLE is the only property here that carries an explicit display name.
        /// </summary>
        [DisplayNameEx("Доступно"), TableField]
        public decimal ACCESSIBLE { get => accessible; set => accessible = value; }
        /// <summary>
        /// Nullable dates, so a record without an invoice or use-by date keeps null instead of a
        /// default DateTime.
        /// </summary>
        [TableField] public DateTime? INVOICE_DATE { get => invoiceDate; set => invoiceDate = value; }
        [TableField] public string SERIES_NUMBER { get => seriesNumber; set => seriesNumber = value; }
        [TableField] public DateTime? USE_BY_DATE { get => useByDate; set => useByDate = value; }
        [TableField] public string GOODS_NAME { get => goodsName; set => goodsName = value; }

        
        
        /// <summary>
        /// Initialised to empty so the string properties never return null unless a caller sets
        /// null.
        /// </summary>
        private string goodsName = string.Empty;
        private string idLotBarcode = string.Empty;
        private string unitName = string.Empty;
        private string idLotString = string.Empty;
        private DateTime? invoiceDate = null;
        private DateTime? useByDate = null;
        private string seriesNumber = string.Empty;
        #endregion
    }
}
