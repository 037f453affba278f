/*
 * Holds a snapshot of one stock lot read from a DataRow: identifiers, goods and lot names, unit,
 * available amount, prices, document date, and the weight and KIZ flags. Every value is read once
 * in the constructor through the Utils column readers, and the type exposes only getters. A record
 * therefore does not follow later changes to the row.
 */
using System;
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Client.Core.Store
{
    /// <summary>
    /// Instances can be created only from code in this assembly, because the only constructor is
    /// internal.
    /// </summary>
    public class StockRecord
    {
        private readonly long _idLot;
        private readonly Guid _idLotGlobal;
        private readonly long _idGoods;
        private readonly string _goods;
        private readonly string _lotName;
        private readonly string _unitName;
        private readonly long _idScalingRatio;
        private readonly decimal _accessible;
        private readonly decimal _priceSal;
        private readonly decimal _priceSalWoVat;
        private readonly string _producer;
        private readonly decimal _priceSupWoVat;
        private readonly decimal _priceSup;
        private readonly decimal _priceProd;
        private readonly DateTime _doc_date;
        private readonly Guid _idGosContractGoods;
        private bool _isWeight;

        private readonly bool _isKiz;

        public bool IsWeight
        {
            get
            {
                return _isWeight;
            }
        }

        public long IdLot
        {
            get { return this._idLot; }
        }
        public Guid IdLotGlobal
        {
            get { return this._idLotGlobal; }
        }
        public long IdGoods
        {
            get { return this._idGoods; }
        }
        public string Goods
        {
            get { return this._goods; }
        }
        public string LotName
        {
            get { return this._lotName; }
        }
        public string UnitName
        {
            get { return this._unitName; }
        }
        public long IdScalingRatio
        {
            get { return this._idScalingRatio; }
        }
        public decimal Accessible
        {
            get { return this._accessible; }
        }
        public decimal PriceSal
        {
            get { return this._priceSal; }
        }
        public decimal PriceSalWoVat
        {
            get { return this._priceSalWoVat; }
        }
        public string Producer
        {
            get { return this._producer; }
        }
        public decimal PriceSupWoVat
        {
            get { return this._priceSupWoVat; }
        }
        public decimal PriceSup
        {
            get { return this._priceSup; }
        }
        public decimal PriceProd
        {
            get { return this._priceProd; }
        }
        public DateTime DocDate
        {
            get { return this._doc_date; }
        }
        public Guid IdGosContractGoods
        {
            get { return this._idGosContractGoods; }
        }

        public bool IsKiz
        {
            get { return _isKiz; }
        }

        /// <summary>
        /// Columns are read by the exact names shown. What happens when a column is absent or holds
        /// DBNull depends on the Utils readers, not on this constructor.
        /// </summary>
        internal StockRecord(DataRow row)
        {
            this._idLot = Utils.GetLong(row, "ID_LOT");
            this._idLotGlobal = Utils.GetGuid(row, "ID_LOT_GLOBAL");
            this._idGoods = Utils.GetLong(row, "ID_GOODS");
            this._goods = Utils.GetString(row, "GOODS");
            this._lotName = Utils.GetString(row, "LOT_NAME");
            this._unitName = Utils.GetString(row, "UNIT_NAME");
            this._idScalingRatio = Utils.GetLong(row, "ID_SCALING_RATIO");
            // ACCESSIBLE is read as a decimal like the prices, so fractional available amounts
            // keep their digits.
            this._accessible = Utils.GetDecimal(row, "ACCESSIBLE");
            // Each price is copied from its own column. No price here is computed from another.
            this._priceSal = Utils.GetDecimal(row, "PRICE_SAL");
            this._priceSalWoVat = Utils.GetDecimal(row, "PRICE_SAL_WO_VAT");
            this._producer = Utils.GetString(row, "PRODUCER");
            this._priceSupWoVat = Utils.GetDecimal(row, "PRICE_SUP_WO_VAT");
            this._priceSup = Utils.GetDecimal(row, "PRICE_SUP");
            this._priceProd = Utils.GetDecimal(row, "PRICE_PROD");
            // The field is a non-nullable DateTime, so a missing date can only appear as whatever
            // value Utils.GetDate returns for it.
            this._doc_date = Utils.GetDate(row, "DOC_DATE");
            this._idGosContractGoods = Utils.GetGuid(row, "ID_GOS_CONTRACT_GOODS");
            // Both flags are taken from the row once. IsWeight and IsKiz only return these stored
            // values.
            this._isWeight = Utils.GetBool(row, "IS_WEIGHT");

            this._isKiz = Utils.GetBool(row, "IS_KIZ");
        }
    }
}
