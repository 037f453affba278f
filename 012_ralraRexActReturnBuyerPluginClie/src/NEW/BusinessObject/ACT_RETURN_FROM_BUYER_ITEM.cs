/*
 * Holds one line of a return-from-buyer act: goods, lot, supplier and contract links, series and
 * registration certificate, a set of producer, supplier and retail prices and sums, and marking
 * (KIZ) data. The class offers these values through several interfaces, mostly as explicit members
 * that forward to its public properties. Pricing, contract binding, series, certificate and
 * marking code can therefore each work on the line through their own interface. A nested wrapper
 * lets the same line be bound to a second contract line independently of the first. ToXml writes
 * the line, its optional identifiers and its KIZ entries into an XML node, and a validator built
 * with the item answers IDataErrorInfo queries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Series.New.BusinessObject;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.Pricing.Compilation;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject
{
    /// <summary>
    /// Only the ID_SUPPLIER and ID_CONTRACTS_GLOBAL setters raise PropertyChanged. Every other
    /// setter changes its value silently, so a binding that waits for change notices on any other
    /// property will not see its updates.
    /// </summary>
    public class ACT_RETURN_FROM_BUYER_ITEM : IPricingItem, IValidatableItem, IDataErrorInfo, IContractsGoodsDocItem, ISeriesItem, IRegCertItem, ITableEditorItem, INotifyPropertyChanged, IBalanceOffBalance, IKizEntity, ISimpleKizEntity, ICloneable<ACT_RETURN_FROM_BUYER_ITEM>
    {
        #region КИЗ

        /// <summary>
        /// Marking entries of the line. The constructor creates the list empty and Clone replaces
        /// it with a fresh list, so it is not null on instances made by either path. ToXml writes
        /// one ITEM_KIZ_LIST node per entry.
        /// </summary>
        private List<KizItem> _kiz;

        public bool IS_KIZ { get; set; }

        /// <summary>
        /// ToXml writes IS_KIZ on every call, but writes ID_KIZ_GLOBAL only when it is not
        /// Guid.Empty.
        /// </summary>
        public Guid ID_KIZ_GLOBAL { get; set; }

        /// <summary>
        /// The document item id read and written through ISimpleKizEntity is the line's own global
        /// id. Setting it through this interface therefore changes
        /// ID_ACT_RETURN_FROM_BUYER_ITEM_GLOBAL and the id that ToXml writes.
        /// </summary>
        Guid ISimpleKizEntity.ID_DOCUMENT_ITEM
        {
            get { return ID_ACT_RETURN_FROM_BUYER_ITEM_GLOBAL; }
            set { ID_ACT_RETURN_FROM_BUYER_ITEM_GLOBAL = value; }
        }

        /// <summary>
        /// Starts as Guid.Empty. ToXml does not write it.
        /// </summary>
        private Guid id_kiz_lot_input = Guid.Empty;

        public Guid ID_KIZ_LOT_INPUT
        {
            get
            {
                return id_kiz_lot_input;
            }
            set
            {
                id_kiz_lot_input = value;
            }
        }

        [TableField] public bool IS_KIZ_READY { get; set; }

        [TableField] public bool IS_KIZ_SSCC { get; set; }

        [TableField] public string KIZ { get; set; }

        [TableField] public string KIZ_SGTIN { get; set; }

        public decimal KIZ_REMAIN { get; set; }

        [TableField] public int KIZ_DENOMINATOR { get; set; }

        [TableField] public int KIZ_NUMERATOR { get; set; }

        /// <summary>
        /// Returns the live list, not a copy. Entries a caller adds or removes here are the ones
        /// ToXml serializes and Clone copies.
        /// </summary>
        public IList<KizItem> Kiz
        {
            get { return _kiz; }
        }

        /// <summary>
        /// Copies the line with GTINUtils.MemberwiseCopy, then rebuilds the members that hold a
        /// back-reference so they refer to the copy rather than to this item. The validator and the
        /// contracts wrapper are recreated around the result. The KIZ list becomes a new list
        /// holding the same KizItem references. Adding or removing entries on one line leaves the
        /// other alone, but changing a field of a shared entry is seen by both.
        /// </summary>
        ACT_RETURN_FROM_BUYER_ITEM ICloneable<ACT_RETURN_FROM_BUYER_ITEM>.Clone()
        {
            var result = GTINUtils.MemberwiseCopy<ACT_RETURN_FROM_BUYER_ITEM>(Kz.Ext, this);
            result.objectValidator = new ItemValidator(result);
            result.arbItemContracts = new ActReturnFromBuyerItemContracts(result);
            result._kiz = new List<KizItem>(_kiz);
            return result;
        }

        #endregion
        /// <summary>
        /// Класс для добавления в грид "Контракт поставщика"
        /// </summary>
        public class ActReturnFromBuyerItemContracts : IContractsGoodsDocItem
        {
            /// <summary>
            /// Back-reference to the owning line. Every property of the wrapper reads through it,
            /// and Bind writes into it.
            /// </summary>
            ACT_RETURN_FROM_BUYER_ITEM item;

            public ActReturnFromBuyerItemContracts(ACT_RETURN_FROM_BUYER_ITEM _item)
            {
                item = _item;
            }

            /// <summary>
            /// Положить в себя строку из договора
            /// </summary>
            /// <param name="goods"></param>
            public void Bind(CONTRACTS_GOODS goods)
            {
                // Writes the second contract-line id, not the one the item's own
                // IContractsGoodsDocItem.Bind sets, so the line can be tied to two contract lines
                // at once. Passing null clears the link to Guid.Empty.
                item.id_contracts_goods_2_global = goods == null
                                                    ? Guid.Empty
                                                    : goods.ID_CONTRACTS_GOODS_GLOBAL;
            }

            public int DENOMINATOR
            {
                get { return item.denominator; }
            }

            public string GOODS_NAME
            {
                get { return item.goods; }
            }

            /// <summary>
            /// Reports the second contract-line id, the same one this wrapper's Bind stores, so the
            /// grid sees only its own binding and never the item's first one.
            /// </summary>
            public Guid ID_CONTRACTS_GOODS_GLOBAL
            {
                get
                {
                    return item.ID_CONTRACTS_GOODS_2_GLOBAL;
                }
            }

            public long ID_GOODS
            {
                get { return item.id_goods; }
            }

            public int NUMERATOR
            {
                get { return item.numerator; }
            }

            /// <summary>
            /// PRICE and RETAIL_PRICE_VAT both return the owning line's retail price with VAT. The
            /// wrapper has no price of its own.
            /// </summary>
            public decimal PRICE
            {
                get
                {
                    return item.RETAIL_PRICE_VAT;
                }
            }

            /// <summary>
            /// The ContractsDocItem attributes tag which wrapper properties stand for the retail
            /// price, quantity and goods name of a contract item.
            /// </summary>
            [ContractsDocItem(ContractsDocItemField.RETAIL_PRICE_VAT)]
            public decimal RETAIL_PRICE_VAT
            {
                get
                {
                    return item.RETAIL_PRICE_VAT;
                }
            }

            [ContractsDocItem(ContractsDocItemField.QUANTITY)]
            public decimal QUANTITY
            {
                get
                {
                    return item.QUANTITY;
                }
            }

            [ContractsDocItem(ContractsDocItemField.GOODS_NAME)]
            public string GOODS
            {
                get
                {
                    return item.GOODS;
                }
            }
        }

        /// <summary>
        /// Gives each new line a fresh global id, which stays until a setter or the
        /// ISimpleKizEntity mapping replaces it. Also builds the validator around the new instance
        /// and starts with an empty KIZ list.
        /// </summary>
        public ACT_RETURN_FROM_BUYER_ITEM()
        {
            // The wrapper for the second contracts grid is created once here. Clone gives a copy its
            // own wrapper, so the same instance serves for this item's whole life.
            arbItemContracts = new ActReturnFromBuyerItemContracts(this);
            id_act_return_from_buyer_item_global = System.Guid.NewGuid();
            objectValidator = new ItemValidator(this);

            _kiz = new List<KizItem>();
        }

        public Guid ID_REG_CERT_GLOBAL
        {
            get
            {
                return id_reg_cert_global;
            }
            set
            {
                id_reg_cert_global = value;
            }
        }

        /// <summary>
        /// Положить в себя строку из договора
        /// </summary>
        /// <param name="item"></param>
        void IContractsGoodsDocItem.Bind(CONTRACTS_GOODS item)
        {
            // Stores the first contract-line id on the item itself, and null clears it to
            // Guid.Empty. The nested wrapper's Bind keeps the second id, so the two bindings never
            // overwrite each other.
            id_contracts_goods_global = item == null
                                            ? Guid.Empty
                                            : item.ID_CONTRACTS_GOODS_GLOBAL;
        }

        Guid IContractsGoodsDocItem.ID_CONTRACTS_GOODS_GLOBAL
        {
            get
            {
                return ID_CONTRACTS_GOODS_GLOBAL;
            }
        }

        decimal IContractsGoodsDocItem.QUANTITY
        {
            get
            {
                return QUANTITY;
            }
        }

        /// <summary>
        /// Pricing code may read and set the quantity through IPricingItem, while
        /// IContractsGoodsDocItem exposes it read-only. Both act on the same QUANTITY property.
        /// </summary>
        decimal IPricingItem.QUANTITY
        {
            get
            {
                return QUANTITY;
            }
            set
            {
                QUANTITY = value;
            }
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

        /// <summary>
        /// The contract interface reads the name through GOODS, while the nested wrapper reads the
        /// goods field directly. Both end at the same stored value.
        /// </summary>
        string IContractsGoodsDocItem.GOODS_NAME
        {
            get { return GOODS; }
        }

        decimal IContractsGoodsDocItem.PRICE
        {
            get
            {
                return this.RETAIL_PRICE_VAT;
            }
        }

        public decimal REGISTER_PRICE { get; set; }

        decimal IPricingItem.REGISTER_PRICE
        {
            get
            {
                return REGISTER_PRICE;
            }
            set
            {
                REGISTER_PRICE = value;
            }
        }


        public decimal MAX_PRICE_SAL { get; set; }

        /// <summary>
        /// Pricing code gets MAX_PRICE_SAL read-only, so a pricing run cannot change it through
        /// IPricingItem. REGISTER_PRICE and PRODUCER_PRICE are read-write through the same
        /// interface.
        /// </summary>
        decimal IPricingItem.MAX_PRICE_SAL
        {
            get { return MAX_PRICE_SAL; }
        }


        public decimal PRODUCER_PRICE { get; set; }

        decimal IPricingItem.PRODUCER_PRICE
        {
            get
            {
                return PRODUCER_PRICE;
            }
            set
            {
                PRODUCER_PRICE = value;
            }
        }

        public string SERIES_NUMBER
        {
            get
            {
                return series_number;
            }
            set
            {
                series_number = value;
            }
        }

        public DateTime SERIES_BEST_BEFORE
        {
            get
            {
                return series_best_before;
            }
            set
            {
                series_best_before = value;
            }
        }

        decimal IPricingItem.VAT
        {
            get
            {
                return VAT;
            }
            set
            {
                VAT = value;
            }
        }

        decimal IPricingItem.RETAIL_PRICE_VAT
        {
            get
            {
                return RETAIL_PRICE_VAT;
            }
            set
            {
                RETAIL_PRICE_VAT = value;
            }
        }

        decimal IPricingItem.SUPPLIER_ADPRICE
        {
            get
            {
                return this.SUPPLIER_ADPRICE;
            }
            set
            {
                SUPPLIER_ADPRICE = value;
            }
        }

        /// <summary>
        /// Several IPricingItem members map to properties with other names: SUPPLIER_PRICE to
        /// PRICE_SUP, SUPPLIER_VAT to VAT_SUP, SUPPLIER_VAT_PER_UNIT to SUP_VAT_PER_UNIT,
        /// SUPPLIER_PRICE_VAT to SUP_PRICE_VAT and SUPPLIER_SUM_VAT to SUP_SUM_VAT. Values the
        /// pricing code writes land in those properties, and ToXml serializes several of them.
        /// </summary>
        decimal IPricingItem.SUPPLIER_PRICE
        {
            get
            {
                return this.PRICE_SUP;
            }
            set
            {
                this.PRICE_SUP = value;
            }
        }

        decimal IPricingItem.SUPPLIER_VAT
        {
            get
            {
                return VAT_SUP;
            }
            set
            {
                VAT_SUP = value;
            }
        }

        decimal IPricingItem.SUPPLIER_VAT_PER_UNIT
        {
            get
            {
                return this.SUP_VAT_PER_UNIT;
            }
            set
            {
                this.SUP_VAT_PER_UNIT = value;
            }
        }

        decimal IPricingItem.SUPPLIER_PRICE_VAT
        {
            get
            {
                return SUP_PRICE_VAT;
            }
            set
            {
                SUP_PRICE_VAT = value;
            }
        }

        decimal IPricingItem.SUPPLIER_VAT_SUM
        {
            get
            {
                return this.SUP_VAT_SUM;
            }
            set
            {
                this.SUP_VAT_SUM = value;
            }
        }

        /// <summary>
        /// Through IPricingItem, SUPPLIER_SUM is the supplier_sum field. SUM_SUPPLIER further down
        /// has its own field, so a value set on one is not seen through the other.
        /// </summary>
        decimal IPricingItem.SUPPLIER_SUM
        {
            get
            {
                return this.SUPPLIER_SUM;
            }
            set
            {
                this.SUPPLIER_SUM = value;
            }
        }

        decimal IPricingItem.SUPPLIER_SUM_VAT
        {
            get
            {
                return SUP_SUM_VAT;
            }
            set
            {
                SUP_SUM_VAT = value;
            }
        }

        decimal IPricingItem.RETAIL_ADPRICE_PER_UNIT
        {
            get
            {
                return RETAIL_ADPRICE_PER_UNIT;
            }
            set
            {
                RETAIL_ADPRICE_PER_UNIT = value;
            }
        }

        decimal IPricingItem.RETAIL_ADPRICE
        {
            get
            {
                return this.RETAIL_ADPRICE;
            }
            set
            {
                RETAIL_ADPRICE = value;
            }
        }

        decimal IPricingItem.RETAIL_PRICE
        {
            get
            {
                return this.RETAIL_PRICE;
            }
            set
            {
                RETAIL_PRICE = value;
            }
        }

        /// <summary>
        /// The retail VAT rate for pricing is VAT_SAL, which ToXml writes under that name. VAT is a
        /// separate property, reached through IPricingItem.VAT.
        /// </summary>
        decimal IPricingItem.RETAIL_VAT
        {
            get
            {
                return VAT_SAL;
            }
            set
            {
                VAT_SAL = value;
            }
        }

        /// <summary>
        /// RETAIL_SUM is backed by retail_sum. RET_SUM further down keeps its own field, and
        /// pricing code does not update it through this interface.
        /// </summary>
        decimal IPricingItem.RETAIL_SUM
        {
            get
            {
                return RETAIL_SUM;
            }
            set
            {
                RETAIL_SUM = value;
            }
        }

        decimal IPricingItem.RETAIL_VAT_SUM
        {
            get
            {
                return RETAIL_VAT_SUM;
            }
            set
            {
                RETAIL_VAT_SUM = value;
            }
        }

        decimal IPricingItem.RETAIL_SUM_VAT
        {
            get
            {
                return RETAIL_SUM_VAT;
            }
            set
            {
                RETAIL_SUM_VAT = value;
            }
        }

        decimal IPricingItem.FACT_ADPRICE
        {
            get
            {
                return this.FACT_ADPRICE;
            }
            set
            {
                FACT_ADPRICE = value;
            }
        }

        private int numerator;

        public int NUMERATOR
        {
            get
            {
                return numerator;
            }
            set
            {
                numerator = value;
            }
        }

        /// <summary>
        /// Pricing code can read the numerator and denominator through IPricingItem but cannot set
        /// them. They change only through the public setters.
        /// </summary>
        int IPricingItem.NUMERATOR
        {
            get
            {
                return NUMERATOR;
            }
        }

        private int denominator;

        public int DENOMINATOR
        {
            get
            {
                return denominator;
            }
            set
            {
                denominator = value;
            }
        }

        int IPricingItem.DENOMINATOR
        {
            get
            {
                return DENOMINATOR;
            }
        }

        private decimal retail_adprice_per_unit;

        public decimal RETAIL_ADPRICE_PER_UNIT
        {
            get
            {
                return this.retail_adprice_per_unit;
            }
            set
            {
                this.retail_adprice_per_unit = value;
            }
        }

        private decimal retail_price;

        public decimal RETAIL_PRICE
        {
            get
            {
                return this.retail_price;
            }
            set
            {
                this.retail_price = value;
            }
        }

        private decimal retail_sum;

        public decimal RETAIL_SUM
        {
            get
            {
                return this.retail_sum;
            }
            set
            {
                this.retail_sum = value;
            }
        }

        private decimal supplier_sum;

        public decimal SUPPLIER_SUM
        {
            get
            {
                return this.supplier_sum;
            }
            set
            {
                this.supplier_sum = value;
            }
        }

        /// <summary>
        /// Global id of the line, set to a new Guid by the constructor.
        /// ID_ACT_RETURN_FROM_BUYER_ITEM_GLOBAL, ID_ACT_RETURN_TO_BUYER_ITEM_GLOBAL and
        /// ISimpleKizEntity.ID_DOCUMENT_ITEM all read and write this one field.
        /// </summary>
        private Guid id_act_return_from_buyer_item_global;

        private string lot_name;
        private long id_supplier;
        private Guid id_contracts_global;
        /// <summary>
        /// First contract-line id; id_contracts_goods_2_global below holds the second. The item's
        /// own Bind writes the first and the nested wrapper's Bind writes the second. ToXml writes
        /// them as ID_CONTRACTS_GOODS_GLOBAL and ID_CONTRACTS_GOODS_GLOBAL2, each only when it is
        /// not empty.
        /// </summary>
        private Guid id_contracts_goods_global;

        private Guid id_contracts_goods_2_global;

        private string incoming_number;
        private string incoming_bill_number;
        private DateTime incoming_date;
        private DateTime incoming_bill_date;

        private long id_producer;

        private string producer_name;
        private string country_name;

        private decimal quantity;
        private decimal max_return_qty;

        private long id_scaling_ratio;
        private string scaling_ratio_name;
        private string gtd;

        /// <summary>
        /// id_series, series_number, series_best_before and date_prod are shared by the public
        /// series properties and the ISeriesItem mapping, so either path changes the same values.
        /// </summary>
        private long id_series;
        private string series_number;
        private DateTime series_best_before;
        private DateTime date_prod;

        /// <summary>
        /// Certificate fields read and written through IRegCertItem. Only the id also has a public
        /// property, ID_REG_CERT_GLOBAL.
        /// </summary>
        private Guid id_reg_cert_global;
        private string reg_cert_name;
        private DateTime reg_cert_date;
        private string reg_cert_organ;



        private long id_goods;
        private string goods;

        /// <summary>
        /// Код товара
        /// </summary>
        private string goods_code;

        private Guid id_lot_global;
        private long id_lot;
        private bool important;
        private long id_store;
        private decimal register_price;
        private decimal max_price_sal;
        private decimal prod_price;
        private decimal adprice_sup;
        private decimal fact_adprice;

        private decimal retail_vat_per_unit;

        private decimal vat;

        /// <summary>
        ///  VAT производителя
        /// </summary>
        private decimal vat_prod;

        /// <summary>
        /// Ext. Цена без VAT производителя
        /// </summary>
        private decimal pvat_prod;

        private decimal vat_sup;

        private decimal vat_sal;

        /// <summary>
        /// Цена p-ка без НДС за ед
        /// </summary>
        private decimal price_sup;

        private decimal sup_vat_per_unit;

        private decimal sup_price_vat;

        private decimal sup_vat_sum;

        private decimal sup_sum_vat;

        private decimal adprice_sal;

        private decimal sum_supplier;
        private decimal ret_sum;

        /// <summary>
        /// Руб Сумма VAT розница
        /// </summary>
        private decimal retail_vat_sum;

        private decimal retail_sum_vat;

        /// <summary>
        /// Цена розницы с НДС
        /// </summary>
        private decimal retail_price_vat;

        /// <summary>
        /// Wrapper for the second contracts grid. Clone recreates it around the copy.
        /// </summary>
        private ActReturnFromBuyerItemContracts arbItemContracts;

        private DateTime lot_doc_date;

        /// <summary>
        /// Only stored and returned by the ValidationHandler property. No other member of this
        /// class reads it.
        /// </summary>
        private ValidationHandler handler;

        /// <summary>
        /// Answers IDataErrorInfo queries for this line. It is built with the instance in the
        /// constructor and rebuilt for the copy in Clone.
        /// </summary>
        private ItemValidator objectValidator;

        public decimal PRICE_SAL { get; set; }

        public decimal PRICE_SAL_VAT { get; set; }

        /// <summary>
        /// Appends this line's values as child nodes of root. Identifiers are written only when
        /// set, meaning a non-empty Guid or a non-zero id. Quantity, prices, VAT values,
        /// REGISTER_PRICE and ID_STORE_PLACE are always written. Strings are written only when not
        /// null or empty, and dates only when they fall strictly inside the SqlDateTime range.
        /// Marking data comes last.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            #region идентификаторы

            if (this.ID_ACT_RETURN_FROM_BUYER_ITEM_GLOBAL != Guid.Empty)
            {
                // The line's id goes out under the ID_ACT_RETURN_TO_BUYER_ITEM_GLOBAL name, which
                // matches the alias property of that name that shares the same field.
                Utils.AddNode(root, "ID_ACT_RETURN_TO_BUYER_ITEM_GLOBAL", ID_ACT_RETURN_FROM_BUYER_ITEM_GLOBAL);
            }

            if (this.ID_LOT_GLOBAL != Guid.Empty)
            {
                Utils.AddNode(root, "ID_LOT_GLOBAL", ID_LOT_GLOBAL);
            }

            if (this.ID_CONTRACTS_GLOBAL != Guid.Empty)
            {
                Utils.AddNode(root, "ID_CONTRACTS_GLOBAL", ID_CONTRACTS_GLOBAL);
            }

            if (this.ID_CONTRACTS_GOODS_GLOBAL != Guid.Empty)
            {
                Utils.AddNode(root, "ID_CONTRACTS_GOODS_GLOBAL", ID_CONTRACTS_GOODS_GLOBAL);
            }

            if (this.ID_CONTRACTS_GOODS_2_GLOBAL != Guid.Empty)
            {
                Utils.AddNode(root, "ID_CONTRACTS_GOODS_GLOBAL2", ID_CONTRACTS_GOODS_2_GLOBAL);
            }

            if (this.ID_SCALING_RATIO != 0)
            {
                Utils.AddNode(root, "ID_SCALING_RATIO", ID_SCALING_RATIO);
            }

            if (this.ID_SUPPLIER != 0)
            {
                Utils.AddNode(root, "ID_SUPPLIER", ID_SUPPLIER);
            }

            if (this.ID_GOODS != 0)
            {
                Utils.AddNode(root, "ID_GOODS", ID_GOODS);
            }

            if (this.id_series != 0)
            {
                // Tests the id_series field, the same storage that the ID_SERIES property returns.
                Utils.AddNode(root, "ID_SERIES", ID_SERIES);
            }

            #endregion идентификаторы

            // Written even when zero, so a zero quantity or price still appears as a node.
            Utils.AddNode(root, "QUANTITY", QUANTITY);

            // PRICE_PER_UNIT carries the retail price with VAT, and SUPPLIER_PRICE_PER_UNIT
            // carries the supplier price with VAT.
            Utils.AddNode(root, "PRICE_PER_UNIT", RETAIL_PRICE_VAT);
            Utils.AddNode(root, "SUPPLIER_PRICE_PER_UNIT", SUP_PRICE_VAT);

            Utils.AddNode(root, "PRICE_PROD", PRODUCER_PRICE);
            Utils.AddNode(root, "PRICE_SUP", PRICE_SUP);

            // The supplier markup goes out twice with the same value, under SUPPLIER_ADPRICE and
            // under ADPRICE_SUP.
            Utils.AddNode(root, "SUPPLIER_ADPRICE", SUPPLIER_ADPRICE);
            Utils.AddNode(root, "ADPRICE_SUP", SUPPLIER_ADPRICE);

            Utils.AddNode(root, "ADPRICE_SAL", RETAIL_ADPRICE);

            Utils.AddNode(root, "VAT_PROD", VAT_PROD);
            Utils.AddNode(root, "PVAT_PROD", PVAT_PROD);

            Utils.AddNode(root, "VAT_SUP", VAT_SUP);
            // PVAT_SUP comes from SUP_VAT_PER_UNIT and PVAT_SAL from RETAIL_VAT_PER_UNIT, while
            // PVAT_PROD comes from its own property.
            Utils.AddNode(root, "PVAT_SUP", SUP_VAT_PER_UNIT);

            Utils.AddNode(root, "VAT_SAL", VAT_SAL);
            Utils.AddNode(root, "PVAT_SAL", RETAIL_VAT_PER_UNIT);


            if (!string.IsNullOrEmpty(GTD)) Utils.AddNode(root, "GTD_NUMBER", GTD);

            if (!string.IsNullOrEmpty(INCOMING_NUMBER)) Utils.AddNode(root, "INCOMING_NUMBER", INCOMING_NUMBER);
            if (!string.IsNullOrEmpty(INCOMING_BILL_NUMBER)) Utils.AddNode(root, "INCOMING_BILL_NUMBER", INCOMING_BILL_NUMBER);
            // default(DateTime) is earlier than SqlDateTime.MinValue, so a date never assigned
            // fails the lower bound and no node is written. The strict comparisons also skip a
            // date equal to either bound.
            if (System.Data.SqlTypes.SqlDateTime.MinValue.Value < INCOMING_DATE && INCOMING_DATE < System.Data.SqlTypes.SqlDateTime.MaxValue.Value) Utils.AddNode(root, "INCOMING_DATE", INCOMING_DATE);
            if (System.Data.SqlTypes.SqlDateTime.MinValue.Value < INCOMING_BILL_DATE && INCOMING_BILL_DATE < System.Data.SqlTypes.SqlDateTime.MaxValue.Value) Utils.AddNode(root, "INCOMING_BILL_DATE", INCOMING_BILL_DATE);

            Utils.AddNode(root, "REGISTER_PRICE", REGISTER_PRICE);
            // ID_STORE_PLACE is written even when it is Guid.Empty, unlike the identifiers tested
            // above.
            Utils.AddNode(root, "ID_STORE_PLACE", ID_STORE_PLACE);

            // Only a positive base item id is written; zero and negative values are skipped. The
            // Guid form on the next line is tested on its own, so either may appear without the
            // other.
            if (this.ID_BASE_DOCUMENT_ITEM > 0) Utils.AddNode(root, "ID_BASE_DOCUMENT_ITEM", ID_BASE_DOCUMENT_ITEM);
            if (this.ID_BASE_DOCUMENT_ITEM_GLOBAL != Guid.Empty) Utils.AddNode(root, "ID_BASE_DOCUMENT_ITEM_GLOBAL", ID_BASE_DOCUMENT_ITEM_GLOBAL);

            #region КИЗ

            // KIZ and IS_KIZ are written on every call, whatever their values.
            Utils.AddNode(root, "KIZ", KIZ);
            Utils.AddNode(root, "IS_KIZ", IS_KIZ);

            if (ID_KIZ_GLOBAL != Guid.Empty)
            {
                Utils.AddNode(root, "ID_KIZ_GLOBAL", ID_KIZ_GLOBAL);
            }

            // Each marking entry writes itself into its own new ITEM_KIZ_LIST child of root, the
            // node that AddNode returns. An empty list adds nothing.
            foreach (var kizItem in _kiz)
            {
                kizItem.ToXml(Utils.AddNode(root, "ITEM_KIZ_LIST"));
            }

            #endregion КИЗ
        }

        /// <summary>
        /// Id Места хранения.
        /// </summary>
        public Guid ID_STORE_PLACE { get; set; }

        /// <summary>
        /// Наименование Места хранения.
        /// </summary>
        public string STORE_PLACE_NAME { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged when a handler is attached; otherwise it does nothing. Only the
        /// ID_SUPPLIER and ID_CONTRACTS_GLOBAL setters call it.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        #region SimpleFixed

        public ValidationHandler ValidationHandler
        {
            get
            {
                return handler;
            }
            set
            {
                handler = value;
            }
        }

        /// <summary>
        /// Returns the goods name as the line's text.
        /// </summary>
        public string ItemText
        {
            get
            {
                return this.goods;
            }
        }

        public ItemValidator Validator
        {
            get
            {
                return objectValidator;
            }
        }

        /// <summary>
        /// Both IDataErrorInfo members forward to the validator, so the error reported for a column
        /// name follows ItemValidator's rules.
        /// </summary>
        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                return objectValidator[columnName];
            }
        }

        string IDataErrorInfo.Error
        {
            get
            {
                return objectValidator.Error;
            }
        }

        #endregion

        #region EdiXXX

        long ISeriesItem.IdGoods
        {
            get
            {
                return this.id_goods;
            }
        }

        long ISeriesItem.IdSeries
        {
            get
            {
                return this.id_series;
            }
            set
            {
                this.id_series = value;
            }
        }

        /// <summary>
        /// Always reads Guid.Empty and discards any value assigned. Series code using this
        /// interface therefore cannot keep a global series id on the line; only IdSeries is stored.
        /// </summary>
        Guid ISeriesItem.IdSeriesGlobal
        {
            get
            {
                return Guid.Empty;
            }
            set
            {

            }
        }

        string ISeriesItem.SeriesNumber
        {
            get
            {
                return this.series_number;
            }
            set
            {
                this.series_number = value;
            }
        }

        DateTime ISeriesItem.BestBefore
        {
            get
            {
                return this.series_best_before;
            }
            set
            {
                this.series_best_before = value;
            }
        }

        DateTime ISeriesItem.DateProduction
        {
            get
            {
                return this.date_prod;
            }
            set
            {
                this.date_prod = value;
            }
        }

        Guid IRegCertItem.IdRegCertGlobal
        {
            get
            {
                return this.id_reg_cert_global;
            }
            set
            {
                this.id_reg_cert_global = value;
            }
        }

        string IRegCertItem.Name
        {
            get
            {
                return this.reg_cert_name;
            }
            set
            {
                this.reg_cert_name = value;
            }
        }

        DateTime IRegCertItem.Date
        {
            get
            {
                return this.reg_cert_date;
            }
            set
            {
                this.reg_cert_date = value;
            }
        }

        string IRegCertItem.Organ
        {
            get
            {
                return this.reg_cert_organ;
            }
            set
            {
                this.reg_cert_organ = value;
            }
        }

        #endregion  EdiXXX

        #region Props

        public Guid ID_CONTRACTS_GOODS_GLOBAL
        {
            get
            {
                return this.id_contracts_goods_global;
            }
            set
            {
                this.id_contracts_goods_global = value;
            }
        }

        public Guid ID_CONTRACTS_GOODS_2_GLOBAL
        {
            get
            {
                return this.id_contracts_goods_2_global;
            }
            set
            {
                this.id_contracts_goods_2_global = value;
            }
        }
        

        /// <summary>
        /// Tagged as the quantity field for contract items. Both contract interfaces read it, and
        /// pricing code writes it through IPricingItem.QUANTITY.
        /// </summary>
        [ContractsDocItem(ContractsDocItemField.QUANTITY)]
        public decimal QUANTITY { get; set; }

        public long ID_GOODS
        {
            get
            {
                return this.id_goods;
            }
            set
            {
                this.id_goods = value;
            }
        }

        [ContractsDocItem(ContractsDocItemField.GOODS_NAME)]
        public string GOODS
        {
            get
            {
                return this.goods;
            }
            set
            {
                this.goods = value;
            }
        }

        public decimal SUPPLIER_ADPRICE { get; set; }

        public decimal PRICE_SUP { get; set; }

        public decimal SUP_PRICE_VAT { get; set; }

        public decimal SUP_VAT_PER_UNIT { get; set; }

        public decimal VAT { get; set; }

        public decimal RETAIL_VAT_PER_UNIT { get; set; }

        public decimal SUP_VAT_SUM { get; set; }

        public decimal SUP_SUM_VAT { get; set; }

        /// <summary>
        /// The retail price with VAT. The wrapper's PRICE and RETAIL_PRICE_VAT, the item's own
        /// IContractsGoodsDocItem.PRICE and ToXml's PRICE_PER_UNIT all read this property.
        /// </summary>
        [ContractsDocItem(ContractsDocItemField.RETAIL_PRICE_VAT)]
        public decimal RETAIL_PRICE_VAT { get; set; }

        public decimal VAT_SUP { get; set; }

        public decimal RETAIL_ADPRICE { get; set; }

        public decimal VAT_SAL { get; set; }

        public decimal RETAIL_SUM_VAT { get; set; }

        public decimal RETAIL_VAT_SUM { get; set; }

        public decimal FACT_ADPRICE { get; set; }

        private bool is_weigth;

        public bool IS_WEIGHT
        {
            get
            {
                return this.is_weigth;
            }
            set
            {
                this.is_weigth = value;
            }
        }

        /// <summary>
        /// ToXml writes ID_LOT_GLOBAL when it is not empty, but never writes ID_LOT.
        /// </summary>
        public Guid ID_LOT_GLOBAL
        {
            get
            {
                return this.id_lot_global;
            }
            set
            {
                id_lot_global = value;
            }
        }

        public long ID_LOT
        {
            get
            {
                return this.id_lot;
            }
            set
            {
                this.id_lot = value;
            }
        }

        public string INCOMING_NUMBER
        {
            get
            {
                return this.incoming_number;
            }
            set
            {
                this.incoming_number = value;
            }
        }

        public string INCOMING_BILL_NUMBER
        {
            get
            {
                return this.incoming_bill_number;
            }
            set
            {
                this.incoming_bill_number = value;
            }
        }

        public DateTime INCOMING_DATE
        {
            get
            {
                return this.incoming_date;
            }
            set
            {
                this.incoming_date = value;
            }
        }

        public DateTime INCOMING_BILL_DATE
        {
            get
            {
                return this.incoming_bill_date;
            }
            set
            {
                this.incoming_bill_date = value;
            }
        }

        public long ID_SUPPLIER
        {
            get
            {
                return id_supplier;
            }
            set
            {
                id_supplier = value;
                // Notifies listeners after the value is stored. Assigning the same value again
                // still raises the event.
                OnPropertyChanged(new PropertyChangedEventArgs("ID_SUPPLIER"));
            }
        }

        public long ID_PRODUCER
        {
            get
            {
                return this.id_producer;
            }
            set
            {
                this.id_producer = value;
            }
        }

        public string PRODUCER_NAME
        {
            get
            {
                return this.producer_name;
            }
            set
            {
                this.producer_name = value;
            }
        }

        public string COUNTRY_NAME
        {
            get
            {
                return this.country_name;
            }
            set
            {
                this.country_name = value;
            }
        }

        /// <summary>
        /// No setter in this class checks QUANTITY against this value.
        /// </summary>
        public decimal MAX_RETURN_QTY
        {
            get
            {
                return this.max_return_qty;
            }
            set
            {
                this.max_return_qty = value;
            }
        }

        public long ID_SCALING_RATIO
        {
            get
            {
                return this.id_scaling_ratio;
            }
            set
            {
                this.id_scaling_ratio = value;
            }
        }

        /// <summary>
        /// Written as GTD_NUMBER, and only when it is not null or empty.
        /// </summary>
        public string GTD
        {
            get
            {
                return this.gtd;
            }
            set
            {
                this.gtd = value;
            }
        }

        /// <summary>
        /// SUM_SUPPLIER and RET_SUM have their own fields, separate from SUPPLIER_SUM and
        /// RETAIL_SUM, which pricing code fills. ToXml writes none of these four.
        /// </summary>
        public decimal SUM_SUPPLIER
        {
            get
            {
                return this.sum_supplier;
            }
            set
            {
                this.sum_supplier = value;
            }
        }

        public decimal RET_SUM
        {
            get
            {
                return this.ret_sum;
            }
            set
            {
                this.ret_sum = value;
            }
        }

        public bool IMPORTANT
        {
            get
            {
                return this.important;
            }
            set
            {
                this.important = value;
            }
        }

        public Guid ID_ACT_RETURN_FROM_BUYER_ITEM_GLOBAL
        {
            get
            {
                return this.id_act_return_from_buyer_item_global;
            }
            set
            {
                this.id_act_return_from_buyer_item_global = value;
            }
        }

        /// <summary>
        /// Second name for ID_ACT_RETURN_FROM_BUYER_ITEM_GLOBAL. Both read and write
        /// id_act_return_from_buyer_item_global.
        /// </summary>
        public Guid ID_ACT_RETURN_TO_BUYER_ITEM_GLOBAL
        {
            get
            {
                return id_act_return_from_buyer_item_global;
            }
            set
            {
                this.id_act_return_from_buyer_item_global = value;
            }
        }

        public Guid ID_CONTRACTS_GLOBAL
        {
            get
            {
                return id_contracts_global;
            }
            set
            {
                id_contracts_global = value;
                // Raises PropertyChanged in the same way as ID_SUPPLIER. ToXml writes this
                // contract header id when it is not empty, separately from the two contract-line
                // ids.
                OnPropertyChanged(new PropertyChangedEventArgs("ID_CONTRACTS_GLOBAL"));
            }
        }

        public long ID_SERIES
        {
            get
            {
                return this.id_series;
            }
            set
            {
                this.id_series = value;
            }
        }

        public decimal VAT_PROD
        {
            get
            {
                return vat_prod;
            }
            set
            {
                vat_prod = value;
            }
        }

        public decimal PVAT_PROD
        {
            get
            {
                return pvat_prod;
            }
            set
            {
                pvat_prod = value;
            }
        }

        public ActReturnFromBuyerItemContracts actReturnFromBuyerItemContracts
        {
            get { return arbItemContracts; }
        }

        public long ID_STORE
        {
            get
            {
                return this.id_store;
            }
            set
            {
                this.id_store = value;
            }
        }

        public string SCALING_RATIO_NAME
        {
            get
            {
                return scaling_ratio_name;
            }
            set
            {
                scaling_ratio_name = value;
            }
        }

        public string CONTRACT { get; set; }

        public string LOT_NAME
        {
            get
            {
                return lot_name;
            }
            set
            {
                lot_name = value;
            }
        }

        public string INVOICE_NUM { get; set; }

        public DateTime INVOICE_DATE { get; set; }

        public DateTime LOT_DOC_DATE
        {
            get
            {
                return lot_doc_date;
            }
            set
            {
                lot_doc_date = value;
            }
        }

        private bool off_balance;

        public bool OFF_BALANCE
        {
            get { return off_balance; }
            // Assigning a new value raises no PropertyChanged, and ToXml does not write this flag.
            set
            {
                off_balance = value;
            }
        }

        public string GOODS_CODE
        {
            get
            {
                return this.goods_code;
            }
            set
            {
                this.goods_code = value;
            }
        }

        public string RetailPriceChangeReason { get; set; }

        /// <summary>
        /// ToXml writes this id only when it is positive, and writes ID_BASE_DOCUMENT_ITEM_GLOBAL
        /// only when it is not Guid.Empty.
        /// </summary>
        public long ID_BASE_DOCUMENT_ITEM { get; set; }

        public Guid ID_BASE_DOCUMENT_ITEM_GLOBAL { get; set; }

        public bool IS_PERSONAL_ORDER { get; set; }

        #endregion Props
    }
}
