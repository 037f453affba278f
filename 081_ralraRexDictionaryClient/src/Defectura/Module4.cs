/*
 * Two plain data holders, a goods row and a contractor-level header, are filled through their
 * properties by callers and then written into an XmlNode that the caller supplies. Each ToXml call
 * adds one child value per field through Utils.AddNode. The row's output depends on the
 * WayUnloading value passed in, and some fields are left out when they hold 0. The header's output
 * takes its ID and date from the moment of the call, not from stored values.
 */
using ralraRex.MetaData.Core;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml;

namespace ralraRex.Dictionary.Client.Defectura
{
    /// <summary>
    /// One goods row with remaining and minimum quantities, last sale and supply prices and last
    /// supplier. All state lives in the private fields below, and the properties read and write
    /// them directly with no checks.
    /// </summary>
    public class DEFECTURA_ITEM
    {
        #region Поля
        private Guid id_goods_global;
        private long id_goods;
        private string goods_name;
        private string producer_name;
        private decimal qty_remain;
        private decimal qty_min;
        private decimal last_price_sal;
        private decimal last_price_sup;
        private string last_supplier_name;
        private long id_goods_code;
        private long id_contractor;
        private string code;
        #endregion
        #region Свойства
        public Guid IdGoodsGlobal
        {
            get { return id_goods_global; }
            set { id_goods_global = value; }
        }
        public string GoodsName
        {
            get { return goods_name; }
            set { goods_name = value; }
        }
        public string ProducerName
        {
            get { return producer_name; }
            set { producer_name = value; }
        }
        public decimal QtyRemain
        {
            get { return qty_remain; }
            set { qty_remain = value; }
        }
        public decimal QtyMin
        {
            get { return qty_min; }
            set { qty_min = value; }
        }
        public decimal LastPriceSal
        {
            get { return last_price_sal; }
            set { last_price_sal = value; }
        }
        public decimal LastPriceSup
        {
            get { return last_price_sup; }
            set { last_price_sup = value; }
        }
        public string LastSupplierName
        {
            get { return last_supplier_name; }
            set { last_supplier_name = value; }
        }
        public long IdGoodsCode
        {
            get { return id_goods_code; }
            set { id_goods_code = value; }
        }
        public long IdContractor
        {
            get { return id_contractor; }
            set { id_contractor = value; }
        }

        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        public long IdGoods
        {
            get { return id_goods; }
            set { id_goods = value; }
        }
        #endregion
        #region Методы

        /// <summary>
        /// Формирует узел XML.
        /// </summary>
        public void ToXml(XmlNode rowNode, WayUnloading wayUnloading)
        {
            // ID_GOODS_GLOBAL is written in every mode. ID_GOODS is added only when wayUnloading
            // is eZakaz, so any other mode produces the same row without it.
            Utils.AddNode(rowNode, "ID_GOODS_GLOBAL", IdGoodsGlobal);
            if (wayUnloading == WayUnloading.eZakaz)
            {
                Utils.AddNode(rowNode, "ID_GOODS", IdGoods);
            }
            Utils.AddNode(rowNode, "GOODS_NAME", GoodsName);
            Utils.AddNode(rowNode, "PRODUCER_NAME", ProducerName);
            Utils.AddNode(rowNode, "QTY_REMAIN", QtyRemain);
            Utils.AddNode(rowNode, "QTY_MIN", QtyMin);
            Utils.AddNode(rowNode, "LAST_PRICE_SAL", LastPriceSal);
            Utils.AddNode(rowNode, "LAST_PRICE_SUP", LastPriceSup);
            Utils.AddNode(rowNode, "LAST_SUPPLIER_NAME", LastSupplierName);
            // A zero is read as "not set" for both IDs. For example, IdGoodsCode 0 writes no
            // ID_GOODS_CODE element, while 15 writes one holding 15; IdContractor is handled the
            // same way.
            if (IdGoodsCode != 0) Utils.AddNode(rowNode, "ID_GOODS_CODE", id_goods_code);
            if (IdContractor != 0) Utils.AddNode(rowNode, "ID_CONTRACTOR", IdContractor);
            // CODE needs both conditions to hold. The test compares only against string.Empty, so
            // a null Code still passes it and reaches AddNode.
            if (Code != string.Empty && wayUnloading == WayUnloading.eZakaz)
            {
                Utils.AddNode(rowNode, "CODE", Code);
            }
        }

        #endregion
        
    }
    
    /// <summary>
    /// Header data for one contractor: ID, formation date, global ID, name and code. Only part of
    /// it is written out by ToXml below.
    /// </summary>
    public class DEFECTURA
    {
        #region Поля
        private Guid id_defectuta;
        private DateTime date_forming;
        private long idContractor;
        private Guid id_contractor_global;
        private string contractor_name;
        private string contrator_code;
        #endregion
        #region Свойства
        public Guid IdDefectuta
        {
            get { return id_defectuta; }
            set { id_defectuta = value; }
        }
        public DateTime DateForming
        {
            get { return date_forming; }
            set { date_forming = value; }
        }
        public Guid IdContractorGlobal
        {
            get { return id_contractor_global; }
            set { id_contractor_global = value; }
        }
        public string ContractorName
        {
            get { return contractor_name; }
            set { contractor_name = value; }
        }
        public string ContratorCode
        {
            get { return contrator_code; }
            set { contrator_code = value; }
        }
        public long IdContractor
        {
            get { return idContractor; }
            set { idContractor = value; }
        }
        #endregion
        #region Методы

        /// <summary>
        /// Заполняет корневой узел XML.
        /// </summary>
            public void ToXml(XmlNode node)
            {
                // Guid.NewGuid and DateTime.Now run on every call, so two calls on the same object
                // give different ID_DEFECTURA and DOC_DATE values. IdDefectuta, DateForming and
                // IdContractor are never read here.
                Utils.AddNode(node, "ID_DEFECTURA", Guid.NewGuid());
                Utils.AddNode(node, "DOC_DATE", System.DateTime.Now);
                Utils.AddNode(node, "ID_CONTRACTOR_GLOBAL", IdContractorGlobal);
                Utils.AddNode(node, "CONTRACTOR_NAME", ContractorName);
                Utils.AddNode(node, "CONTRACTOR_CODE", ContratorCode);
            }

        #endregion
        
    }
}
