/*
 * Three business objects for a cheque. _CHEQUE holds the header: identifiers, dates, state, type,
 * sums, discount keys and cash-session keys. It owns one CHEQUE_PAYMENT, a list of _CHEQUE_ITEM
 * lines and a list of CASH_REGISTER_2_STORE links between cash registers and stores. Through
 * IBusinessObject, _CHEQUE presents its global ID as row key and its mnemocode as row text.
 * _CHEQUE_ITEM can be cloned for table editing. The payment and both lists are created with the
 * cheque, so they are non-null unless a setter assigns null.
 */
using System.Collections.Generic;
using System;

namespace ralraRex.Cheque.BusinessObjects
{
	/// <summary>
	/// Класс Бизнес объекта _CHEQUE. _CHEQUE.cs
	/// </summary>
	public class _CHEQUE : ralraRex.CommonEx.Base.ObjectController.IBusinessObject
	{

        #region Fields
        private long id_cheque;
        private Guid id_cheque_global;
        private DateTime date_cheque;
        /// <summary>
        /// The document state and the cheque type are kept as raw strings; nothing in this class
        /// converts or checks them.
        /// </summary>
        private string document_state;
        private DateTime date_modified_state;
        private string cheque_type;
        private long id_user_data;
        private long id_table_data_document_base;
        private long id_document_base;
        private Guid id_document_base_global;
        private long id_contractor;
        private decimal summ;
        private decimal sum_discount;
        private string mnemocode;
        private Guid id_cash_session_global;
        private Guid id_discount_program_global;
        private Guid id_discount_card_global;
        private Guid id_discount_insurance_policy_global;
        /// <summary>
        /// The register's own cheque number and the KKM_ENABLE flag sit beside ID_CHEQUE; nothing
        /// here ties them to each other.
        /// </summary>
        private long kkm_cheque_number;
        private bool kkm_enable;
        /// <summary>
        /// Created eagerly so CHEQUE_PAYMENT is non-null on a new cheque. The setter can still
        /// replace it, including with null.
        /// </summary>
        private CHEQUE_PAYMENT chPayment = new CHEQUE_PAYMENT();
        #endregion

        /// <summary>
        /// Cheket
        /// </summary>
        public CHEQUE_PAYMENT CHEQUE_PAYMENT
        {
            get { return chPayment; }
            set { chPayment = value; }
        }

        public bool KKM_ENABLE
        {
            get { return kkm_enable;}
            set { kkm_enable = value;}
        }

        /// <summary>
        /// DATE_OPEN, DATE_CLOSE and NUMBER_CASH_REGISTER are auto-properties outside the field
        /// block. They default to DateTime.MinValue and null.
        /// </summary>
        public DateTime DATE_OPEN { get; set; }
        public DateTime DATE_CLOSE { get; set; }

        public string NUMBER_CASH_REGISTER { get; set; }

        /// <summary>
        /// STORES_KKM has no setter, so callers fill this one list in place; it starts empty.
        /// </summary>
        private List<CASH_REGISTER_2_STORE> storesKKM = new List<CASH_REGISTER_2_STORE>();
        /// <summary>
        /// Своиство для хранения списка, привязки кассовых аппаратов к складам на которых хранятся лота с товарами
        /// </summary>
        public List<CASH_REGISTER_2_STORE> STORES_KKM { get { return storesKKM; } }

        /// <summary>
        /// Unlike STORES_KKM, ITEMS can be replaced. The assigned list reference is stored as it
        /// is, so later changes to that list show up in the cheque.
        /// </summary>
        private List<_CHEQUE_ITEM> Items = new List<_CHEQUE_ITEM>();
        public List<_CHEQUE_ITEM> ITEMS { get { return Items; } set { Items = value; } }
        
        public Guid ID_CASH_SESSION_GLOBAL
        {
            get { return id_cash_session_global;}
            set { id_cash_session_global = value;}
        }
        
        public Guid ID_DISCOUNT_PROGRAM_GLOBAL
        {
            get { return id_discount_program_global;}
            set { id_discount_program_global = value;}
        }
        
        public Guid ID_DISCOUNT_CARD_GLOBAL
        {
            get { return id_discount_card_global;}
            set { id_discount_card_global = value;}
        }
        
        public Guid ID_DISCOUNT_INSURANCE_POLICY_GLOBAL
        {
            get { return id_discount_insurance_policy_global;}
            set { id_discount_insurance_policy_global = value;}
        }

        #region Public Properties
        
        public long ID_CHEQUE
        {
            get { return id_cheque;}
            set { id_cheque = value;}
        }
        
        public long KKM_CHEQUE_NUMBER
        {
            get { return kkm_cheque_number;}
            set { kkm_cheque_number = value;}
        }
        
        public Guid ID_CHEQUE_GLOBAL
        {
            get { return id_cheque_global;}
            set { id_cheque_global = value;}
        }
        
        public DateTime DATE_CHEQUE
        {
            get { return date_cheque;}
            set { date_cheque = value;}
        }
        
        public string DOCUMENT_STATE
        {
            get { return document_state;}
            set { document_state = value;}
        }
        
        public DateTime DATE_MODIFIED_STATE
        {
            get { return date_modified_state;}
            set { date_modified_state = value;}
        }
        
        public string CHEQUE_TYPE
        {
            get { return cheque_type;}
            set { cheque_type = value;}
        }
        
        public long ID_USER_DATA
        {
            get { return id_user_data;}
            set { id_user_data = value;}
        }
        
        public long ID_TABLE_DATA_DOCUMENT_BASE
        {
            get { return id_table_data_document_base;}
            set { id_table_data_document_base = value;}
        }
        
        public long ID_DOCUMENT_BASE
        {
            get { return id_document_base;}
            set { id_document_base = value;}
        }
        
        public Guid ID_DOCUMENT_BASE_GLOBAL
        {
            get { return id_document_base_global;}
            set { id_document_base_global = value;}
        }
        
        public long ID_CONTRACTOR
        {
            get { return id_contractor;}
            set { id_contractor = value;}
        }
        
        /// <summary>
        /// SUMM and SUM_DISCOUNT are stored as given; they are not computed from ITEMS here, so a
        /// caller must keep them consistent with the lines.
        /// </summary>
        public decimal SUMM
        {
            get { return summ;}
            set { summ = value;}
        }
        
        public decimal SUM_DISCOUNT
        {
            get { return sum_discount;}
            set { sum_discount = value;}
        }
        
        public string MNEMOCODE
        {
            get { return mnemocode;}
            set { mnemocode = value;}
        }

        /// <summary>
        /// CASH_SESSION is a string kept alongside ID_CASH_SESSION_GLOBAL, and ID_CASH_REGISTER
        /// sits beside NUMBER_CASH_REGISTER; nothing here keeps either pair in step.
        /// </summary>
        public string CASH_SESSION { get; set; }

        public long ID_CASH_REGISTER { get; set; }
        #endregion

        #region IBusinessObject Members

        /// <summary>
        /// Returns the global cheque ID, so a cheque whose ID_CHEQUE_GLOBAL was never set reports
        /// Guid.Empty.
        /// </summary>
        public Guid RowGuid
        {
            get { return id_cheque_global; }
        }

        /// <summary>
        /// Fixed at 0 whatever ID_CHEQUE holds, so only RowGuid tells cheques apart through this
        /// interface.
        /// </summary>
        public long RowId
        {
            get { return 0; }
        }

        /// <summary>
        /// Null until MNEMOCODE is set.
        /// </summary>
        public string RowText
        {
            get { return mnemocode; }
        }

        #endregion
    }

    /// <summary>
    /// Класс Бизнес объекта CASH_REGISTER_2_STORE. CASH_REGISTER_2_STORE.cs
    /// </summary>
    public class CASH_REGISTER_2_STORE
    {

        #region Fields
        private long id_store;
        private string store_name;
        #endregion

        #region Public Properties
        
        /// <summary>
        /// A store key paired with its display name. The object itself does not record which cash
        /// register it belongs to; that comes from the list holding it.
        /// </summary>
        public long ID_STORE
        {
            get { return id_store;}
            set { id_store = value;}
        }
        
        public string STORE_NAME
        {
            get { return store_name;}
            set { store_name = value;}
        }
        #endregion
    }
    
    /// <summary>
    /// Класс Бизнес объекта _CHEQUE_ITEM. _CHEQUE_ITEM.cs
    /// </summary>
    public class _CHEQUE_ITEM : ralraRex.MetaData.Core.MetaGe.ITableEditorItem, System.ICloneable
    {
        #region Fields
        /// <summary>
        /// Line fields of a cheque item. Keys are numeric, links to the cheque and lot are global
        /// IDs, and the names are display copies.
        /// </summary>
        private long id_cheque_item;
        private long id_goods;
        private string goods_name;
        private long id_scaling_ratio;
        /// <summary>
        /// QUANTITY, PRICE, SUM_DISCOUNT and SUMM are independent values; SUMM is not derived from
        /// quantity times price here. For example, 2 × 10.50 is not checked against a stored SUMM.
        /// </summary>
        private decimal quantity;
        private decimal price;
        private decimal sum_discount;
        private decimal summ;
        private Guid id_cheque_item_global;
        private Guid id_cheque_global;
        private Guid id_lot_global;
        private string sale_kind;
        private long id_goods_accel;
        private long id_store;
        private string store_name;
        private string scaling_ratio_name;
        private decimal rating;
        #endregion

        public string SCALING_RATIO_NAME
        {
            get { return scaling_ratio_name; }
            set { scaling_ratio_name = value; }
        }

        public string STORE_NAME
        {
            get { return store_name; }
            set { store_name = value; }
        }

        public decimal RATING
        {
            get { return rating;}
            set { rating = value;}
        }
        
        /// <summary>
        /// Тип скидки [SALE_KINDS]
        /// </summary>
        public long ID_GOODS_ACCEL
        {
            get { return id_goods_accel;}
            set { id_goods_accel = value;}
        }

        public string SALE_KIND
        {
            get { return sale_kind;}
            set { sale_kind = value;}
        }
        
        public Guid ID_LOT_GLOBAL
        {
            get { return id_lot_global;}
            set { id_lot_global = value;}
        }
        
        /// <summary>
        /// Links the line to its _CHEQUE by global ID. Adding the item to ITEMS does not set it, so
        /// callers must keep it in step.
        /// </summary>
        public Guid ID_CHEQUE_GLOBAL
        {
            get { return id_cheque_global;}
            set { id_cheque_global = value;}
        }
        
        public Guid ID_CHEQUE_ITEM_GLOBAL
        {
            get { return id_cheque_item_global;}
            set { id_cheque_item_global = value;}
        }
        
        public decimal SUMM
        {
            get { return summ;}
            set { summ = value;}
        }
        
        public decimal SUM_DISCOUNT
        {
            get { return sum_discount;}
            set { sum_discount = value;}
        }
        
        public decimal PRICE
        {
            get { return price;}
            set { price = value;}
        }
        
        public decimal QUANTITY
        {
            get { return quantity;}
            set { quantity = value;}
        }
        
        public long ID_SCALING_RATIO
        {
            get { return id_scaling_ratio;}
            set { id_scaling_ratio = value;}
        }
        
        public long ID_GOODS
        {
            get { return id_goods;}
            set { id_goods = value;}
        }

        public long ID_CHEQUE_ITEM
        {
            get { return id_cheque_item;}
            set { id_cheque_item = value;}
        }

        public string GOODS_NAME
        {
            get { return goods_name;}
            set { goods_name = value;}
        }

        #region ICloneable Members

        /// <summary>
        /// Copies keys, quantity, price, sums, the cheque, item and lot global IDs, sale kind,
        /// ID_GOODS_ACCEL and rating. goods_name, id_store, store_name and scaling_ratio_name stay
        /// null or 0 in the copy, and IS_PERSONAL_ORDER stays false.
        /// </summary>
        public object Clone()
        {
            return new _CHEQUE_ITEM
                       {
                           id_cheque_item = this.id_cheque_item, id_goods = this.id_goods,
                           id_scaling_ratio = this.id_scaling_ratio, quantity = this.quantity, price = this.price,
                           sum_discount = this.sum_discount, summ = this.summ,
                           id_cheque_item_global = this.id_cheque_item_global,
                           id_cheque_global = this.id_cheque_global, id_lot_global = this.id_lot_global,
                           sale_kind = this.sale_kind, id_goods_accel = this.id_goods_accel, rating = this.rating
                       };
        }

        #endregion

        #region Личный заказ
        /// <summary>
        /// Auto-property outside the field block; it defaults to false and Clone does not carry it
        /// over.
        /// </summary>
        public bool IS_PERSONAL_ORDER { get; set; }
        #endregion
    }
   
}
