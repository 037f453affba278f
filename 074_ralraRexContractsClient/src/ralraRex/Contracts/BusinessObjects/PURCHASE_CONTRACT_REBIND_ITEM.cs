/*
 * One goods line of the rebind document. It carries a lot, the goods, a contract-goods link, a
 * quantity and a supplier price, plus supplier, invoice and contract figures kept for display.
 * ToXml writes only the identifying, quantity and price fields that are set. An ItemValidator
 * built in the constructor backs both IValidatableItem and IDataErrorInfo, so bound editors and
 * the owning list read the same error text. Bind fills the contract-goods link and, in some cases,
 * the price. GetSubQuantity and GetSubSum count the line's REMAIN against a contract only when its
 * lot belongs to that contract and it is flagged as in movement.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using System;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Xml;

namespace ralraRex.Contracts.BusinessObjects
{
    public class PURCHASE_CONTRACT_REBIND_ITEM : IValidatableItem, IDataErrorInfo, IContractsGoodsRebindDocItem, IContractsGoodsDocItem, ITableEditorItem, IBalanceOffBalance
    {
        private Guid id_purchase_contract_rebind_item;
        private Guid id_purchase_contract_rebind;
        private Guid id_lot_global;
        private long id_goods;
        private Guid id_contracts_goods_global;
        private decimal qty;
        private decimal price_sup;
        private string goods;
        private string producer;
        private long id_supplier;
        private string supplier;
        private string scaling_ratio;
        private int numerator;
        private int denominator;

        private string doc_num;
        private DateTime doc_date;
        private string invoice_num;
        private DateTime invoice_date;
        /// <summary>
        /// id_lot_contract is compared with the contract id passed to GetSubQuantity and GetSubSum.
        /// </summary>
        private Guid id_lot_contract;
        private string lot_contract;

        /// <summary>
        /// GetSubQuantity and GetSubSum count REMAIN against a contract, not QTY.
        /// </summary>
        private decimal remain;
        private decimal contract_qty;
        private decimal contract_move_qty;
        private decimal contract_remain_qty;
        private decimal contract_price;

        private bool off_balance;

        private long id_contractor;
        public long ID_CONTRACTOR
        {
            get { return id_contractor; }
            set { id_contractor = value; }
        }

        public Guid ID_PURCHASE_CONTRACT_REBIND_ITEM
        {
            get { return id_purchase_contract_rebind_item; }
            set { id_purchase_contract_rebind_item = value; }
        }
        public Guid ID_PURCHASE_CONTRACT_REBIND
        {
            get { return id_purchase_contract_rebind; }
            set { id_purchase_contract_rebind = value; }
        }
        public Guid ID_LOT_GLOBAL
        {
            get { return id_lot_global; }
            set { id_lot_global = value; }
        }
        public long ID_GOODS
        {
            get { return id_goods; }
            set { id_goods = value; }
        }
        public Guid ID_CONTRACTS_GOODS_GLOBAL
        {
            get { return id_contracts_goods_global; }
            set { id_contracts_goods_global = value; }
        }
        /// <summary>
        /// The ContractsDocItem attributes tag QTY, PRICE_SUP and GOODS as the quantity, price and
        /// goods fields, for code that reads items through these attributes.
        /// </summary>
        [ContractsDocItem(ContractsDocItemField.Quantity)]
        public decimal QTY
        {
            get { return qty; }
            set { qty = value; }
        }
        [ContractsDocItem(ContractsDocItemField.Price)]
        public decimal PRICE_SUP
        {
            get { return price_sup; }
            set { price_sup = value; }
        }
        [ContractsDocItem(ContractsDocItemField.Goods)]
        public string GOODS
        {
            get { return goods; }
            set { goods = value; }
        }
        public string PRODUCER
        {
            get { return producer; }
            set { producer = value; }
        }
        public long ID_SUPPLIER
        {
            get { return id_supplier; }
            set { id_supplier = value; }
        }
        public string SUPPLIER
        {
            get { return supplier; }
            set { supplier = value; }
        }
        public string SCALING_RATIO
        {
            get { return scaling_ratio; }
            set { scaling_ratio = value; }
        }
        public int NUMERATOR
        {
            get { return numerator; }
            set { numerator = value; }
        }
        public int DENOMINATOR
        {
            get { return denominator; }
            set { denominator = value; }
        }
        public string DOC_NUM
        {
            get { return doc_num; }
            set { doc_num = value; }
        }
        public DateTime DOC_DATE
        {
            get { return doc_date; }
            set { doc_date = value; }
        }
        public string INVOICE_NUM
        {
            get { return invoice_num; }
            set { invoice_num = value; }
        }
        public DateTime INVOICE_DATE
        {
            get { return invoice_date; }
            set { invoice_date = value; }
        }
        public Guid ID_LOT_CONTRACT
        {
            get { return id_lot_contract; }
            set { id_lot_contract = value; }
        }
        public string LOT_CONTRACT
        {
            get { return lot_contract; }
            set { lot_contract = value; }
        }
        public decimal REMAIN
        {
            get { return remain; }
            set { remain = value; }
        }
        public decimal CONTRACT_QTY
        {
            get { return contract_qty; }
            set { contract_qty = value; }
        }
        public decimal CONTRACT_MOVE_QTY
        {
            get { return contract_move_qty; }
            set { contract_move_qty = value; }
        }
        public decimal CONTRACT_REMAIN_QTY
        {
            get { return contract_remain_qty; }
            set { contract_remain_qty = value; }
        }
        public decimal CONTRACT_PRICE
        {
            get { return contract_price; }
            set { contract_price = value; }
        }

        public string LOT_ID_DOCUMENT { get; set; }

        public void ToXml(XmlNode root)
        {
            if (id_purchase_contract_rebind_item != Guid.Empty)
                Utils.AddNode(root, "ID_PURCHASE_CONTRACT_REBIND_ITEM", id_purchase_contract_rebind_item);
            if (id_lot_global != Guid.Empty)
                Utils.AddNode(root, "ID_LOT_GLOBAL", id_lot_global);
            if (id_goods > 0)
                Utils.AddNode(root, "ID_GOODS", id_goods);
            // Unlike the ids and the price, a quantity of zero is still written; only a negative
            // quantity is left out.
            if (qty >= 0)
                Utils.AddNode(root, "QTY", qty);
            // A zero price is omitted, so an item whose price was never set or bound sends no
            // PRICE_SUP.
            if (price_sup > 0)
                Utils.AddNode(root, "PRICE_SUP", price_sup);
            if (id_contracts_goods_global != Guid.Empty)
                Utils.AddNode(root, "ID_CONTRACTS_GOODS_GLOBAL", id_contracts_goods_global);
        }

        public PURCHASE_CONTRACT_REBIND_ITEM()
        {
            // The validator is created here with a reference to this item, so it already exists
            // when the item is added to a ValidatableList.
            itemValidator = new ItemValidator(this);
        }

        #region IValidatableItem
        private ItemValidator itemValidator;
        ItemValidator IValidatableItem.Validator
        {
            get { return itemValidator; }
        }

        private ValidationHandler handler;
        ValidationHandler IValidatableItem.ValidationHandler
        {
            get { return handler; }
            set { handler = value; }
        }

        /// <summary>
        /// Validation messages name the item by its goods text.
        /// </summary>
        string IValidatableItem.ItemText
        {
            get { return GOODS; }
        }
        #endregion

        #region IDataErrorInfo
        /// <summary>
        /// Column error lookups go straight to the validator, so a data-bound grid shows the
        /// messages the validator holds for each property name.
        /// </summary>
        string IDataErrorInfo.this[string columnName]
        {
            get { return itemValidator[columnName]; }
        }

        string IDataErrorInfo.Error
        {
            get { return itemValidator.Error; }
        }
        #endregion

        #region ContractsGoods_Implements
        Guid IContractsGoodsDocItem.ID_CONTRACTS_GOODS_GLOBAL
        {
            get { return ID_CONTRACTS_GOODS_GLOBAL; }
        }

        decimal IContractsGoodsDocItem.QUANTITY
        {
            get { return QTY; }
        }

        int IContractsGoodsDocItem.NUMERATOR
        {
            get { return NUMERATOR; }
        }

        int IContractsGoodsDocItem.DENOMINATOR
        {
            get { return DENOMINATOR; }
        }

        long IContractsGoodsDocItem.ID_GOODS
        {
            get { return ID_GOODS; }
        }

        string IContractsGoodsDocItem.GOODS_NAME
        {
            get { return GOODS; }
        }

        decimal IContractsGoodsDocItem.PRICE
        {
            get { return PRICE_SUP; }
        }

        /// раскидываем по полям из элемента контракта
        void IContractsGoodsDocItem.Bind(CONTRACTS_GOODS goods)
        {
            // A null goods clears the link to Guid.Empty instead of throwing. Any non-null goods
            // overwrites a previous link.
            id_contracts_goods_global = goods == null ? Guid.Empty : goods.ID_CONTRACTS_GOODS_GLOBAL;
            // The price is copied only for an item with no lot and no price yet, when the contract
            // price is positive. For example, price_sup 0 with goods.PRICE 12.5 gives 12.5, but an
            // existing 10 stays 10, and lot-based items keep their own price.
            if (id_lot_global == Guid.Empty && goods != null && price_sup == 0 && goods.PRICE > 0)
                price_sup = goods.PRICE;
        }
        
        /// <summary>
        /// This flag gates both GetSubQuantity and GetSubSum: while it is false, both return 0.
        /// </summary>
        private bool in_contracts_movement;
        public bool IN_CONTRACTS_MOVEMENT
        {
            get { return in_contracts_movement; }
            set { in_contracts_movement = value; }
        }
        /// <summary>
        /// The result is non-zero only when the item has a lot, that lot's contract is the one
        /// asked for, and IN_CONTRACTS_MOVEMENT is set.
        /// </summary>
        decimal IContractsGoodsRebindDocItem.GetSubQuantity(Guid id_contract)
        {
            // The factor is 1 when NUMERATOR is above 1 and DENOMINATOR is 1; otherwise it is
            // NUMERATOR / DENOMINATOR in int arithmetic. For example, REMAIN 10 with 5/1 gives 10,
            // not 50, and with 1/1 it also gives 10.
            if (id_lot_global != Guid.Empty && id_lot_contract == id_contract && in_contracts_movement)
                return REMAIN * (NUMERATOR > 1 && DENOMINATOR == 1 ? 1 : NUMERATOR / DENOMINATOR); /// погашается относительно номера контракта
            return 0; /// попадает в несвязанные товары
        }
        /// <summary>
        /// The sum uses the same three conditions as GetSubQuantity but applies no ratio: REMAIN 4
        /// at PRICE_SUP 2.5 gives 10.
        /// </summary>
        decimal IContractsGoodsRebindDocItem.GetSubSum(Guid id_contract)
        {
            if (id_lot_global != Guid.Empty && id_lot_contract == id_contract && in_contracts_movement)
                return REMAIN * PRICE_SUP;
            return 0;
        }
        #endregion

        public bool OFF_BALANCE
        {
            get { return off_balance; }
            set { off_balance = value; }
        }

    }
}
