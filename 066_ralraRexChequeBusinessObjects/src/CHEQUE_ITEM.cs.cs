/*
 * Holds one item line of a cheque as plain fields behind public properties, and moves it between a
 * DataRow, XML nodes and a derived DataTable layout. The DataRow constructor and ToDataRow mirror
 * each other on most columns, while ToXml writes the same nine values as child nodes.
 * CalculateFields derives the discount amount and the line sum from quantity, price and discount
 * percent, replacing any loaded sum. A correction subtype adds two extra values on top of the
 * inherited ones.
 */
using System;
using System.Text;
using System.Reflection;
using System.Xml;
using System.Data;
using ralraRex.Common;
using ralraRex.Cheque.BusinessObjects.Attributes;
using ralraRex.Interfaces;

namespace ralraRex.Cheque.BusinessObjects
{
    [Serializable]
    public class CHEQUE_ITEM : DomainObject
    {
        protected Int64 id_cheque_item;
        protected Int64 id_cheque;
        protected Int64 id_goods;
        protected Int64 id_scaling_ratio;
        protected Int64 id_lot;
        protected Int64 id_lot_cost;
        protected decimal quantity;
        protected decimal percent_discount;
        protected decimal summ;
        protected String name;
        protected decimal lot_price;

        /// <summary>
        /// Set only by CalculateFields or through the duscountSum property. The DataRow constructor
        /// and the writers never touch it.
        /// </summary>
        protected decimal discountSum;

        /// <summary>
        /// Neither the DataRow constructor nor the writers fill this or the next two fields, so
        /// rows built from a DataRow keep Guid.Empty and null here.
        /// </summary>
        protected Guid id_cheque_item_global;

        protected Guid id_contracts_global;

        protected String contracts_name;

        public CHEQUE_ITEM()
        {
        }
        
        /// <summary>
        /// Создаёт объект по DataRow
        /// </summary>
        /// <param name="row">DataRow</param>
        public CHEQUE_ITEM(DataRow row)
        {
            // Reads eleven columns. IS_PERSONAL_ORDER, the Guid fields, CONTRACTS_NAME,
            // SUMM_DISCOUNT and the discount amount keep their defaults, so a later
            // CalculateFields is needed to fill discountSum.
            ID_CHEQUE_ITEM = DalcUtils.GetLong(row, "ID_CHEQUE_ITEM");
            ID_CHEQUE = DalcUtils.GetLong(row, "ID_CHEQUE");
            NAME = DalcUtils.GetString(row,"NAME");
            LOT_PRICE = DalcUtils.GetDecimal(row,"LOT_PRICE");
            ID_GOODS = DalcUtils.GetLong(row, "ID_GOODS");
            ID_SCALING_RATIO = DalcUtils.GetLong(row, "ID_SCALING_RATIO");
            ID_LOT = DalcUtils.GetLong(row, "ID_LOT");
            ID_LOT_COST = DalcUtils.GetLong(row, "ID_LOT_COST");
            QUANTITY = DalcUtils.GetDecimal(row, "QUANTITY");
            PERCENT_DISCOUNT = DalcUtils.GetDecimal(row, "PERCENT_DISCOUNT");
            SUMM = DalcUtils.GetDecimal(row, "SUMM");
        }
        
        /// <summary>
        /// Конвертор в DataRow 
        /// </summary>
        /// <param name="row">строка таблицы</param>
        /// <returns></returns>
        public DataRow ToDataRow(DataRow row)
        {
            // Writes nine columns into the caller's row and returns that same row. NAME and
            // LOT_PRICE are not written back, so a round trip through the DataRow constructor
            // loses nothing only for these nine. The row's table must already have each column,
            // for example from GetTableStruct.
            row["ID_CHEQUE_ITEM"]   = ID_CHEQUE_ITEM;
            row["ID_CHEQUE"]   = ID_CHEQUE;
            row["ID_GOODS"] = ID_GOODS;
            row["ID_SCALING_RATIO"] = ID_SCALING_RATIO;
            row["ID_LOT"] = ID_LOT;
            row["ID_LOT_COST"] = ID_LOT_COST;
            row["QUANTITY"] = QUANTITY;
            row["PERCENT_DISCOUNT"] = PERCENT_DISCOUNT;
            row["SUMM"] = SUMM;
            return row;
        }
            
        public void ToXml(XmlDocument doc, XmlNode root)
        {
            DalcUtils.AddNode(doc, root, "ID_CHEQUE_ITEM", ID_CHEQUE_ITEM);
            DalcUtils.AddNode(doc, root, "ID_CHEQUE", ID_CHEQUE);
            DalcUtils.AddNode(doc, root, "ID_GOODS", ID_GOODS);
            DalcUtils.AddNode(doc, root, "ID_SCALING_RATIO", ID_SCALING_RATIO);
            DalcUtils.AddNode(doc, root, "ID_LOT", ID_LOT);
            DalcUtils.AddNode(doc, root, "ID_LOT_COST", ID_LOT_COST);
            DalcUtils.AddNode(doc, root, "QUANTITY", QUANTITY);
            DalcUtils.AddNode(doc, root, "PERCENT_DISCOUNT", PERCENT_DISCOUNT);
            DalcUtils.AddNode(doc, root, "SUMM", SUMM);
        }

        /// <summary>
        /// Writes only the item id and SUMM_DISCOUNT. SUMM_DISCOUNT is a separate auto-property,
        /// not the value CalculateFields computes, so callers must set it themselves before this
        /// call.
        /// </summary>
        public void ToXmlForDiscountCorrection(XmlDocument doc, XmlNode root)
        {
            DalcUtils.AddNode(doc, root, "ID_CHEQUE_ITEM", ID_CHEQUE_ITEM);
            DalcUtils.AddNode(doc, root, "SUMM_DISCOUNT", SUMM_DISCOUNT);
        }

        /// <summary>
        /// Возвращает структуру DataTable для загрузки в БД
        /// </summary>
        /// <returns>DataTable</returns>
        public static DataTable GetTableStruct()
        {
            DataTable tbl = new DataTable("Items");
            // Uses typeof(CHEQUE_ITEM), not the runtime type, so CHEQUE_ITEM_CORRECTION's extra
            // properties never become columns. Columns take the property names as they stand, such
            // as duscountSum, and are added without a data type.
            foreach (PropertyInfo pi in typeof(CHEQUE_ITEM).GetProperties())
            {
                tbl.Columns.Add(pi.Name);
            }
            return tbl;
        }


        public void CalculateFields()
        {
            //скидка на данную позицию
            discountSum = quantity * lot_price * percent_discount;
            // Continuing the example: 2 × 100 − 20 = 180. This overwrites any SUMM loaded from a
            // DataRow.
            summ = (quantity * lot_price) - discountSum;
        }

        #region Свойства

        [DisplayNameEx("Название товара")]
        [ChequeColumnPropertie(false, 100)]
        public String NAME
        {
            get { return name; }
            set { name = value; }
        }
        
        public Int64 ID_CHEQUE_ITEM
        {
            get { return id_cheque_item; }
            set { id_cheque_item = value; }
        }
        
        public Int64 ID_CHEQUE
        {
            get { return id_cheque; }
            set { id_cheque = value; }
        }
        
        public Int64 ID_GOODS
        {
            get { return id_goods; }
            set { id_goods = value; }
        }
        
        public Int64 ID_SCALING_RATIO
        {
            get { return id_scaling_ratio; }
            set { id_scaling_ratio = value; }
        }
        
        public Int64 ID_LOT
        {
            get { return id_lot; }
            set { id_lot = value; }
        }
        
        public Int64 ID_LOT_COST
        {
            get { return id_lot_cost; }
            set { id_lot_cost = value; }
        }

        [DisplayNameEx("Количество")]
        [ChequeColumnPropertie(false, 100)]
        public decimal QUANTITY
        {
            get { return quantity; }
            set { quantity = value; }
        }

        [DisplayNameEx("Цена")]
        [ChequeColumnPropertie(false, 100)]
        public decimal LOT_PRICE
        {
            get { return lot_price; }
            set { lot_price = value; }
        }

        [DisplayNameEx("Процент скидки")]
        [ChequeColumnPropertie(false, 50)]
        public decimal PERCENT_DISCOUNT
        {
            get { return percent_discount; }
            set { percent_discount = value; }
        }

        /// <summary>
        /// Exposes the discountSum field computed by CalculateFields. It is distinct from
        /// SUMM_DISCOUNT.
        /// </summary>
        [DisplayNameEx("Сумма скидки")]
        [ChequeColumnPropertie(false, 50)]
        public decimal duscountSum
        {
            get { return discountSum; }
            set { discountSum = value; }
        }

        [DisplayNameEx("Сумма")]
        [ChequeColumnPropertie(false, 100)]
        public decimal SUMM
        {
            get { return summ; }
            set { summ = value; }
        }

        /// <summary>
        /// Kept only in memory. No constructor, DataRow writer or XML writer here reads or writes
        /// it.
        /// </summary>
        [DisplayNameEx("Индивидуальный заказ")]
        [ChequeColumnPropertie(false, 100)]
        public bool IS_PERSONAL_ORDER { get; set; }

        public Guid ID_CHEQUE_ITEM_GLOBAL
        {
            get { return id_cheque_item_global; }
            set { id_cheque_item_global = value; }
        }

        public Guid ID_CONTRACTS_GLOBAL
        {
            get { return id_contracts_global; }
            set { id_contracts_global = value; }
        }

        public String CONTRACTS_NAME
        {
            get { return contracts_name; }
            set { contracts_name = value; }
        }

        public decimal SUMM_DISCOUNT { get; set; }

        #endregion
    }

    /// <summary>
    /// Inherits the base layout but adds no DataRow constructor, so instances start empty and its
    /// two extra values are absent from GetTableStruct, ToDataRow and ToXml.
    /// </summary>
    public class CHEQUE_ITEM_CORRECTION : CHEQUE_ITEM
    {
        protected int accessible;
        protected string lotMnemocode;
        #region Свойства
        public string LOT_MNEMOCODE { get { return lotMnemocode; } set { lotMnemocode = value; } }        

        public int ACCESSIBLE { get { return accessible; } set { accessible = value; } }
        #endregion
    }
    
}
