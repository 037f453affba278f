/*
 * Represents one line of a sale cheque: the goods, lot, price, quantity, discounts, bonuses,
 * marking (KIZ) entries, prepayment data and supplier and prescription details. Setting QUANTITY
 * or LOT_PRICE_VAT calls CalculateFields, which derives the discount total, the line sum and the
 * discount percentage from the raw price and the Discount2MakeItemList entries. Bonus totals are
 * stored per unit and multiplied back by the current quantity. Add and AddByGtinSgtin merge
 * scanned marking entries and can raise QUANTITY, which triggers a recalculation. ToXml writes the
 * current, derived values into an XML node, Clone gives a copy whose collections can be edited on
 * their own, and validation is forwarded to an ItemValidator bound to the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.Common.EnumConverters;
using System.Xml.XPath;
using ralraRex.Discount2.BusinessObjects;
using System.Collections;
using ralraRex.MetaData.Core.Enums;
using ralraRex.CommonEx.Base.Validation;
using System.ComponentModel;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Enums;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Cheque.BusinessObjects
{
    /// <summary>
    /// Most data properties are plain wrappers over fields. The logic sits in the derived getters,
    /// the QUANTITY and LOT_PRICE_VAT setters, CalculateFields, the marking Add methods, Equals,
    /// ToXml and Clone.
    /// </summary>
    [Serializable]
    public class CHEQUE_ONLINE_ITEM : ITableEditorItem, ICloneable, IValidatableItem, IDataErrorInfo, IKizEntity, ISimpleKizEntity
    {
        /// <summary>
        /// Marking entries attached to this line. The constructor creates it empty, Clone replaces
        /// it with a list of new KizItem copies, and Add and AddByGtinSgtin write the cheque and
        /// item ids into each new entry.
        /// </summary>
        private List<KizItem> _kiz;

        /// <summary>
        /// The defaults are unload state EHU, a validator bound to this instance, item type Full
        /// and an empty marking list. Quantity and price stay zero and CalculateFields is not
        /// called, so SUMM, SUMM_DISCOUNT and DISCOUNT_PERC start at zero.
        /// </summary>
        public CHEQUE_ONLINE_ITEM()
        {
            _unloadStatus = UnloadState.EHU;
            _validator = new ItemValidator(this);
            ItemType = ChequeItemType.Full;
            _kiz = new List<KizItem>();
        }

        /// <summary>
        /// When true, CalculateFields returns at once. Setting QUANTITY or LOT_PRICE_VAT then
        /// leaves SUMM, SUMM_DISCOUNT and DISCOUNT_PERC at whatever was last assigned or computed.
        /// </summary>
        public bool IgnoreRecalc { get; set; }

        public PrepaymentSource PREPAYMENTSOURCE
        {
            get { return prepaymentSource; }
            set { prepaymentSource = value; }
        }

        public PrepaymentSource PREPAYMENTDEST
        {
            get { return prepaymentDest; }
            set { prepaymentDest = value; }
        }

        /// <summary>
        /// The setter casts the int to SNO_TYPE and stores it only when ValidateEnum accepts it. A
        /// rejected value is dropped without an exception, and the previous value stays.
        /// </summary>
        public int SNO
        {
            get
            {
                return (int)sno;
            }
            set
            {
                if (EnumDescriptionAttribute.ValidateEnum((SNO_TYPE)value))
                {
                    sno = (SNO_TYPE)value;
                }
            }
        }

        #region Поля таблицы

        /// <summary>
        /// Бонусы УНЗ (только для чеков)
        /// </summary>
        [TableField]
        public int BONUS
        {
            // Derived from the integer per-unit bonus, not from the stored total. The decimal
            // product is cast to int, which truncates toward zero: BONUS_UNIT 3 and QUANTITY 2.5
            // give 7.5, read as 7.
            get
            {
                return (int)((decimal)BONUS_UNIT * QUANTITY);
            }
            // Spreads the total over QUANTITY and truncates to an int unit. For example, 10 over a
            // quantity of 3 gives a BONUS_UNIT of 3, so BONUS then reads back 9. With QUANTITY at
            // zero the unit is left unchanged, so QUANTITY must be set first.
            private set
            {
                _bonus = value;
                if (QUANTITY != 0)
                {
                    BONUS_UNIT = (int)((decimal)value / QUANTITY);
                }
            }
        }

        [TableField]
        public decimal MARGIN_BONUS
        {
            // Returns zero whenever the raw lot price is zero, whatever the per-unit value is.
            // Otherwise it is the unit times the raw quantity: 1.5 per unit times 4 gives 6.
            get
            {
                if (price == 0)
                {
                    return 0;
                }
                return MARGIN_BONUS_UNIT * quantity;
            }
            // Only the per-unit share survives a later quantity change. Setting 10 at a quantity
            // of 4 stores 2.5 per unit, and if QUANTITY later becomes 2 the total reads 5. At a
            // quantity of zero nothing per-unit is stored.
            set
            {
                _marginBonus = value;
                if (QUANTITY != 0)
                {
                    MARGIN_BONUS_UNIT = value / QUANTITY;
                }
            }
        }

        [TableField]
        public decimal BONUS_PROVISOR
        {
            // Same per-unit scheme as MARGIN_BONUS, but with no zero-price check.
            get
            {
                return BONUS_PROVISOR_UNIT * QUANTITY;
            }
            // Divides by the quantity current at assignment time, so the total follows later
            // QUANTITY changes. At a quantity of zero the unit value is not updated.
            set
            {
                _bonusProvisor = value;
                if (QUANTITY != 0)
                {
                    BONUS_PROVISOR_UNIT = value / QUANTITY;
                }
            }
        }

        /// <summary>
        /// Integer per-unit bonus. It is the only value BONUS reads, so assigning it directly
        /// changes BONUS, BONUS_SUM and the BONUS node written by ToXml.
        /// </summary>
        public int BONUS_UNIT
        {
            get { return bonusUnit; }
            set
            {
                bonusUnit = value;
            }
        }

        public decimal BONUS_PROVISOR_UNIT { get; set; }

        public decimal MARGIN_BONUS_UNIT { get; set; }

        /// <summary>
        /// Adds the truncated integer BONUS to the two decimal totals. BONUS 7, provisor 1.5 and
        /// margin bonus 6 give 14.5.
        /// </summary>
        [TableField]
        public decimal BONUS_SUM
        {
            get
            {
                return BONUS + BONUS_PROVISOR + MARGIN_BONUS;
            }
        }

        /// <summary>
        /// Sums the per-unit values directly. MARGIN_BONUS_UNIT is included here even when the
        /// price is zero, while MARGIN_BONUS reports zero in that case.
        /// </summary>
        [TableField]
        public decimal BONUS_UNIT_SUM
        {
            get
            {
                return BONUS_UNIT + BONUS_PROVISOR_UNIT + MARGIN_BONUS_UNIT;
            }
        }        

        #endregion

        [TableField]
        public Guid ID_CATEGORICAL_GROUPS_GLOBAL { get; set; }

        [TableField]
        public string SERIES_NUMBER
        {
            get { return series_number; }
            set { series_number = value; }
        }

        public bool IsInternetOrderItem
        {
            get { return isInternetOrderItem; }
            set { isInternetOrderItem = value; }
        }

        [TableField]
        public bool PKKN
        {
            get { return pkkn; }
            set { pkkn = value; }
        }

        [TableField]
        public string CODE
        {
            get { return code; }
            set { code = value; }
        }

        [TableField]
        public int VAT_SAL
        {
            get { return vat_sal; }
            set { vat_sal = value; }
        }

        public int VAT_SUP { get; set; }

        /// <summary>
        /// Maps between the stored SALE_KIND text and the SaleKind enum through EnumDescription's
        /// store-value conversion. Setting it overwrites the same field that SALE_KIND exposes raw,
        /// and ToXml writes that field.
        /// </summary>
        public SaleKind SALE_KIND_ENUM
        {
            get
            {
                return (SaleKind)EnumDescription.GetEnumFromDbStoreValue<int>(typeof(SaleKind), sale_kind);
            }
            set
            {
                sale_kind = EnumDescription.GetEnumDbStoreValue<int>(typeof(SaleKind), (int)value);
            }
        }

        /// <summary>
        /// Display text of the current sale kind, resolved from the enum that SALE_KIND_ENUM reads
        /// back.
        /// </summary>
        public string SALE_KIND_NAME
        {
            get
            {
                return EnumDescription.EnumToString(typeof(SaleKind), SALE_KIND_ENUM);
            }
        }

        #region CHEQUE_ONLINE_ITEM Members

        [TableField]
        public decimal RATING_PER_UNIT
        {
            get
            {
                return rating_per_unit;
            }
            set
            {
                rating_per_unit = value;
            }
        }

        /// <summary>
        /// Computed on every read from the per-unit rating and the raw quantity, and it has no
        /// setter. A rating of 0.5 per unit times 4 gives 2, the value ToXml writes.
        /// </summary>
        [TableField]
        public decimal RATING
        {
            get
            {
                return rating_per_unit * quantity;
            }
        }

        [TableField]
        public string GOODS_ENGLISH_NAME
        {
            get { return goods_english_name; }
            set { goods_english_name = value; }
        }

        [TableField]
        public string LOT_NAME
        {
            get { return lot_name; }
            set { lot_name = value; }
        }

        [TableField]
        public System.Guid ID_CHEQUE_ITEM_GLOBAL
        {
            get
            {
                return id_cheque_item_global;
            }
            set
            {
                id_cheque_item_global = value;
            }
        }

        [TableField]
        public long ID_GOODS_ACCEL
        {
            get { return idGoodsAccelerator; }
            set { idGoodsAccelerator = value; }
        }

        [TableField]
        public string SALE_KIND
        {
            get { return sale_kind; }
            set { sale_kind = value; }
        }

        [TableField]
        public string GOODS_ACCELERATOR_NAME
        {
            get { return goodsAcceleratorName; }
            set { goodsAcceleratorName = value; }
        }

        [TableField]
        public int SCALING_RATIO_FACTOR
        {
            get
            {
                return scaling_ratio_factor;
            }
            set
            {
                scaling_ratio_factor = value;
            }
        }

        [TableField]
        public DateTime BEST_BEFORE
        {
            get
            {
                return best_before;
            }
            set
            {
                best_before = value;
            }
        }

        [TableField]
        public string GOODS_NAME
        {
            get { return goods_name; }
            set { goods_name = value; }
        }

        [TableField]
        public string GOODS_NAME_SHORT
        {
            get { return goodsNameShort; }
            set { goodsNameShort = value; }
        }

        [TableField]
        public System.Guid ID_CHEQUE_GLOBAL
        {
            get
            {
                return id_cheque_global;
            }
            set
            {
                id_cheque_global = value;
            }
        }

        [TableField]
        public long ID_GOODS
        {
            get
            {
                return id_goods;
            }
            set
            {
                id_goods = value;
            }
        }

        [TableField]
        public long ID_SCALING_RATIO
        {
            get
            {
                return id_scaling_ratio;
            }
            set
            {
                id_scaling_ratio = value;
            }
        }

        [TableField]
        public System.Guid ID_LOT_GLOBAL
        {
            get
            {
                return id_lot_global;
            }
            set
            {
                id_lot_global = value;
            }
        }

        /// <summary>
        /// Every assignment, including one to the same value, reruns CalculateFields. Discount
        /// entries added to Discount2MakeItemList after the last assignment are reflected only
        /// after another recalculation.
        /// </summary>
        [TableField]
        public decimal QUANTITY
        {
            get
            {
                return quantity;
            }
            set
            {
                quantity = value;
                CalculateFields();
            }
        }

        /// <summary>
        /// Цена с НДС
        /// </summary>
        [TableField]
        public decimal LOT_PRICE_VAT
        {
            // Reads the raw price through RoundSqlDecimal2. The unrounded value stays in the price
            // field, where CalculateFields and LOT_PRICE_VAT_ORIGINAL use it. The setter stores
            // the raw value and recalculates.
            get
            {
                return price.RoundSqlDecimal2();
            }
            set
            {
                price = value;
                CalculateFields();
            }
        }

        /// <summary>
        /// The unrounded counterpart of LOT_PRICE_VAT, with no setter. Assign the price through
        /// LOT_PRICE_VAT.
        /// </summary>
        public decimal LOT_PRICE_VAT_ORIGINAL
        {
            get
            {
                return price;
            }
        }

        /// <summary>
        /// Цена поставщика без НДС – информационное поле, необходимо для синхронизации состояния склада.
        /// </summary>
        public decimal LOT_PVAT { get; set; }

        /// <summary>
        /// A direct assignment lasts only until the next CalculateFields run, which rebuilds the
        /// value from the discount list unless IgnoreRecalc is set.
        /// </summary>
        [TableField]
        public decimal SUMM_DISCOUNT
        {
            get
            {
                return summ_discount;
            }
            set
            {
                summ_discount = value;
            }
        }

        /// <summary>
        /// Like SUMM_DISCOUNT, this is overwritten by CalculateFields on the next QUANTITY or
        /// LOT_PRICE_VAT change unless IgnoreRecalc is set.
        /// </summary>
        [TableField]
        public decimal SUMM
        {
            get
            {
                return summ;
            }
            set
            {
                summ = value;
            }
        }

        [TableField]
        public string UNIT_NAME
        {
            get { return unit_name; }
            set { unit_name = value; }
        }

        /// <summary>
        /// A separate per-unit price field. CalculateFields does not compute or read it, and
        /// ToXml's PRICE node carries the rounded LOT_PRICE_VAT instead.
        /// </summary>
        [TableField]
        public decimal PRICE
        {
            get
            {
                return priceDiscount;
            }
            set
            {
                priceDiscount = value;
            }
        }

        /// <summary>
        /// Zero when no prepayment source is attached. Otherwise it is the source's sum, with no
        /// scaling by quantity.
        /// </summary>
        [TableField]
        public decimal PREPAYMENT_SUM
        {
            get
            {
                if (PREPAYMENTSOURCE == null)
                {
                    return 0;
                }

                return PREPAYMENTSOURCE.Summ;
            }
        }

        protected List<DISCOUNT2_MAKE_ITEM> _discount2MakeItemList = new List<DISCOUNT2_MAKE_ITEM>();

        /// <summary>
        /// Recreates the list when the field is null, so the getter never returns null and callers
        /// can add to the result directly.
        /// </summary>
        public List<DISCOUNT2_MAKE_ITEM> Discount2MakeItemList
        {
            get
            {
                return _discount2MakeItemList ?? (_discount2MakeItemList = new List<DISCOUNT2_MAKE_ITEM>());
            }
        }

        /// <summary>
        /// Наименование программы скидки
        /// </summary>
        [TableField]
        public string PROGRAM_NAME
        {
            get
            {
                return program_name;
            }
            set
            {
                program_name = value;
            }
        }

        public decimal ACCESSIBLE
        {
            get
            {
                return _accessible;
            }
            set
            {
                _accessible = value;
            }
        }

        public string STORE_PLACE_NAME
        {
            get
            {
                return _storePlaceName;
            }
            set
            {
                _storePlaceName = value;
            }
        }

        [TableField]
        public string INTERNAL_BARCODE
        {
            get
            {
                return _internalBarCode;
            }
            set
            {
                _internalBarCode = value;
            }
        }

        /// <summary>
        /// Back reference to the owning cheque. Clone copies the reference, so a cloned line points
        /// at the same cheque.
        /// </summary>
        public CHEQUE_ONLINE Cheque
        {
            get { return cheque; }
            set { cheque = value; }
        }

        [TableField]
        public string STORE_MNEMOCODE
        {
            get { return _storeMnemocode; }
            set { _storeMnemocode = value; }
        }


        /// <summary>
        /// Uses the default object hash, which differs for distinct instances even when Equals
        /// matches them by lot id.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }


        #endregion

        public string MOVEMENT_MNEMOCODE
        {
            get { return _movementMnemocode; }
            set { _movementMnemocode = value; }
        }


        public int ID_STORE
        {
            get { return _idStore; }
            set { _idStore = value; }
        }

        public string BOX
        {
            get { return box; }
            set { box = value; }
        }

        public decimal? PICKED_QUANTITY
        {
            get { return _pickedQuantity; }
            set { _pickedQuantity = value; }
        }

        /// <summary>
        /// The getter returns the description text of the current UnloadState. The setter discards
        /// its value, so the state changes only through UnloadState.
        /// </summary>
        [TableField]
        public string UNLOAD_STATUS
        {
            get { return _unloadStatus.GetEnumDescription(); }
            set { }
        }

        public UnloadState UnloadState { get { return _unloadStatus; } set { _unloadStatus = value; } }

        /// <summary>
        /// Внутренний код Лекарственного средства
        /// </summary>
        public string GoodsCode { get; set; }

        public int GARRONEX_STATUS { get; set; }
        public bool IS_WEIGHT { get; set; }

        public string PROTECT_CODE { get; set; }

        [TableField]
        public string PRODUCER_NAME { get; set; }

        public bool KEEP_CLIENT_PRICE
        {
            get; set;
        }

        /// <summary>
        /// True only when there is no goods id and ACCESSIBLE is exactly 999999. Any other
        /// availability value makes an item with zero ID_GOODS count as a non-service.
        /// </summary>
        public bool IsService
        {
            get
            {
                return ID_GOODS == 0 && ACCESSIBLE == 999999;
            }
        }

        /// <summary>
        /// Equal when it is the same reference or when the lot ids match. Two different lines of
        /// one lot, or two lines that both have an empty lot id, compare equal, which affects
        /// List.Contains, IndexOf and Remove.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is CHEQUE_ONLINE_ITEM))
                return false;

            if (base.Equals(obj))
                return true;

            if (((CHEQUE_ONLINE_ITEM)obj).ID_LOT_GLOBAL == this.ID_LOT_GLOBAL)
                return true;

            return false;
        }

        #region Лекарственные средства
        /// <summary>
        /// Срок годности товара
        /// </summary>
        public System.DateTime LOT_DOC_DATE
        {
            get { return _lotDocDate; }
            set { _lotDocDate = value; }
        }

        /// <summary>
        /// Идентификатор контракта
        /// </summary>
        public Guid LOT_GOS_CONTRACT_GOODS
        {
            get { return _lotGosContractGoods; }
            set { _lotGosContractGoods = value; }
        }

        [TableField]
        public Guid ID_CHEQUE_ITEM_GLOBAL_ACCEL
        {
            get;
            set;
        }
        #endregion

        #region IValidatableItem
        /// <summary>
        /// The IValidatableItem and IDataErrorInfo members are explicit, so they are reached only
        /// through those interfaces. Error queries go to _validator, which was created for this
        /// instance in the constructor or in Clone.
        /// </summary>
        ValidationHandler IValidatableItem.ValidationHandler
        {
            get
            {
                return _validationHandler;
            }
            set
            {
                _validationHandler = value;
            }
        }

        string IValidatableItem.ItemText
        {
            get { return lot_name; }
        }

        ItemValidator IValidatableItem.Validator
        {
            get { return _validator; }
        }

        string IDataErrorInfo.this[string columnName]
        {
            get { return _validator[columnName]; }
        }

        string IDataErrorInfo.Error
        {
            get { return _validator.Error; }
        }
        #endregion

        [TableField]
        public bool IS_KIZ { get; set; }
        [TableField]
        public bool IS_KIZ_READY { get; set; }
        [TableField]
        public bool IS_KIZ_SSCC { get; set; }
        /// <summary>
        /// Курс родителя
        /// </summary>
        [TableField]
        public int KIZ_NUMERATOR { get; set; }
        /// <summary>
        /// Курс дочернего
        /// </summary>
        [TableField]
        public int KIZ_DENOMINATOR { get; set; }

        /// <summary>
        /// Compares the two ratio fields only. Defaults of 0 and 0, or 1 and 1, read as not
        /// disassembled, while 10 and 1 read as disassembled.
        /// </summary>
        public bool IsKizDisassembled
        {
            get
            {
                return KIZ_NUMERATOR != KIZ_DENOMINATOR;
            }
        }

        [TableField]
        public Guid ID_KIZ_GLOBAL { get; set; }
        [TableField]
        public Guid ID_KIZ_LOT_INPUT { get; set; }
        [TableField]
        public string KIZ { get; set; }
        [TableField]
        public string KIZ_SGTIN { get; set; }
        public decimal KIZ_REMAIN { get; set; }
        /// <summary>
        /// One when a marking id is set and zero otherwise. The Add methods set that id to the id
        /// of the last entry passed in.
        /// </summary>
        public int KIZ_SCAN_QTY { get
            {
                return ID_KIZ_GLOBAL == Guid.Empty ? 0 : 1;
            } }
        /// <summary>
        /// Maps the interface's document-item id onto this line's own id, so writing through
        /// ISimpleKizEntity changes ID_CHEQUE_ITEM_GLOBAL itself.
        /// </summary>
        Guid ISimpleKizEntity.ID_DOCUMENT_ITEM
        {
            get { return ID_CHEQUE_ITEM_GLOBAL; }
            set { ID_CHEQUE_ITEM_GLOBAL = value; }
        }
        public IList<KizItem> Kiz
        {
            get { return _kiz; }
        }

        /// <summary>
        /// Separate from KIZ_NUMERATOR and KIZ_DENOMINATOR. Nothing here links them, and
        /// IsKizDisassembled uses only the KIZ_ pair.
        /// </summary>
        public int Numerator { get; set; }
        public int Denominator { get; set; }

        /// <summary>
        /// Merges scanned entries by BARCODE, and a null item is ignored. A new barcode is stamped
        /// with the line's current cheque and item ids, so those must be set before adding, and is
        /// then appended. A known barcode has the quantities of all matching entries summed: if the
        /// incoming DENOMINATOR is not larger than that sum it throws, otherwise the incoming
        /// quantity is added to the first match. For example, 2 used with a DENOMINATOR of 10 and 1
        /// incoming gives 3.
        /// </summary>
        public void Add(KizItem aItem)
        {
            if (aItem == null)
                return;
            var existing = _kiz.Where(x => x.BARCODE == aItem.BARCODE).FirstOrDefault();
            if (existing == null)
            {
                aItem.ID_DOCUMENT = ID_CHEQUE_GLOBAL;
                aItem.ID_DOCUMENT_ITEM = ID_CHEQUE_ITEM_GLOBAL;
                _kiz.Add(aItem);
            }
            else
            {
                var usedCnt = _kiz.Where(x => x.BARCODE == aItem.BARCODE).Select(x => x.QUANTITY).Sum();
                if (aItem.DENOMINATOR <= usedCnt)
                    throw new Exception("Добавить киз нельзя (количество разукомплектованного товара меньше добавляемого)");
                existing.QUANTITY += aItem.QUANTITY;
            }
            // QUANTITY is raised to the total marking quantity but never lowered. With QUANTITY 1
            // and a total of 3 it becomes 3, with QUANTITY 5 and a total of 3 it stays 5. Either
            // way the setter reruns CalculateFields.
            var newQuantity = _kiz.Select(x => x.QUANTITY).Sum();
            QUANTITY = Math.Max(QUANTITY, newQuantity);
            ID_KIZ_GLOBAL = aItem.ID_KIZ_GLOBAL;
        }

        /// <summary>
        /// Identical to Add except that entries are matched and merged by GTIN_SGTIN instead of
        /// BARCODE. It has the same id stamping, the same denominator check and exception, the same
        /// quantity raise and the same ID_KIZ_GLOBAL update.
        /// </summary>
        public void AddByGtinSgtin(KizItem aItem)
        {
            if (aItem == null)
                return;
            var existing = _kiz.Where(x => x.GTIN_SGTIN == aItem.GTIN_SGTIN).FirstOrDefault();
            if (existing == null)
            {
                aItem.ID_DOCUMENT = ID_CHEQUE_GLOBAL;
                aItem.ID_DOCUMENT_ITEM = ID_CHEQUE_ITEM_GLOBAL;
                _kiz.Add(aItem);
            }
            else
            {
                var usedCnt = _kiz.Where(x => x.GTIN_SGTIN == aItem.GTIN_SGTIN).Select(x => x.QUANTITY).Sum();
                if (aItem.DENOMINATOR <= usedCnt)
                    throw new Exception("Добавить киз нельзя (количество разукомплектованного товара меньше добавляемого)");
                existing.QUANTITY += aItem.QUANTITY;
            }
            // Sums every entry in the list, whichever method added it, before raising QUANTITY.
            var newQuantity = _kiz.Select(x => x.QUANTITY).Sum();
            QUANTITY = Math.Max(QUANTITY, newQuantity);
            ID_KIZ_GLOBAL = aItem.ID_KIZ_GLOBAL;
        }

        #region КОНТРАКТ
        [TableField]
        public bool IS_ACCEL
        {
            get
            {
                return this._isAccel;
            }
            set
            {
                this._isAccel = value;
            }
        }

        public String LOT_GOS_CONTRACT
        {
            get
            {
                return this._lotGosContract;
            }
            set
            {
                this._lotGosContract = value;
            }
        }
        #endregion


        /// <summary>
        /// Дата документа поставщика
        /// </summary>
        public System.DateTime INVOICE_DATE
        {
            get;
            set;
        }

        /// <summary>
        /// От поставщика
        /// </summary>
        public string SUPPLIER_NAME
        {
            get;
            set;
        }

        public string SUPPLIER_FULL_NAME
        {
            get;
            set;
        }

        public string SUPPLIER_INN
        {
            get;
            set;
        }

        public bool SUPPLIER_IS_COMITTENT
        {
            get;
            set;
        }

        public string SUPPLIER_PHONE
        {
            get;
            set;
        }

        [TableField]
        public bool IMPORTANT { get; set; }

        public bool DESCRIPTION
        {
            get;
            set;
        }

        /// <summary>
        /// Only CalculateFields writes it, as the discount's share of the rounded gross in percent.
        /// </summary>
        public decimal DISCOUNT_PERC
        {
            get;
            private set;
        }

        /// <summary>
        /// Причет продовца с партии
        /// </summary>
        public decimal MARGIN_PCT { get; set; }

        /// <summary>
        /// Цена Поставщика на лоте
        /// </summary>
        public decimal PRICE_SUP
        {
            get;
            set;
        }

        [TableField]
        public Guid ID_GOODS_GLOBAL
        {
            get { return idGoodsGlobal; }
            set { idGoodsGlobal = value; }
        }

        public bool IS_GARRONEX_MARKETING_EVENT_GOODS { get; set; }

        public bool IS_MY_HEALTH_ONLY
        {
            get;
            set;
        }

        public string CourseDose { get; set; }

        /// <summary>
        /// Устанавливает, что препарат является браком
        /// </summary>
        /// <param name="isGoodsDefect">Значение</param>
        public void SetIsGoodsDefect(bool isGoodsDefect)
        {
            this.isGoodsDefect = isGoodsDefect;
        }

        /// <summary>
        /// Проверить является ли препарат браком
        /// </summary>
        /// <returns>TRUE - является, FALSE - не является</returns>
        public bool IsGoodsDefect()
        {
            return isGoodsDefect;
        }

        /// <summary>
        /// В перечне наркотиков
        /// </summary>
        [TableField]
        public bool IN_DRUG { get; set; }

        /// <summary>
        /// В перечне клинических группировок
        /// </summary>
        [TableField]
        public bool IS_PRESCRIPTION { get; set; }

        /// <summary>
        /// Номер рецепта
        /// </summary>
        public string RECEPT_NO { get; set; }

        /// <summary>
        /// Дата рецепта
        /// </summary>
        public DateTime RECEPT_DATE { get; set; }

        /// <summary>
        /// ЛСНИ-12692 (1) Розничная цена препарата (через скобки) БЕЗ скидок
        /// </summary>
        public decimal FULL_SUMM
        {
            // Uses FULL_PRICE and the quantity with no rounding, and does not depend on
            // LOT_PRICE_VAT. A FULL_PRICE of 120.50 times 2 gives 241.00.
            get
            {
                return FULL_PRICE * QUANTITY;
            }
        }

        /// <summary>
        /// ЛСНИ-12692 (2) Розничная цена препарата (без скидок) за одну единицу
        /// </summary>
        public decimal FULL_PRICE { get; set; }

        /// <summary>
        /// ЛСНИ-12692 (4) Ставка НДС лота
        /// </summary>
        public decimal TAX_RATE { get; set; }
        /// <summary>
        /// The text is always stored, but MarginInt is updated only when it parses as an int. A
        /// value such as "12.5" or null leaves the previous MarginInt in place.
        /// </summary>
        [TableField]
        public string MARGIN { get { return margin; } set { margin = value; int i; if (int.TryParse(margin, out i)) _marginInt = i; } }
        [TableField]
        public decimal MARGIN_UNIT { get; set; }
        [TableField]
        public string MARGIN_LOT { get; set; }
        [TableField]
        public string MARGIN_SUMMARY { get; set; }
        public decimal MARGINALITY_SUMMARY { get; set; }
        /// <summary>
        /// строка % наценки на чеке операции продажи
        /// </summary>
        [TableField]
        public string MARGIN_DISPLAY { get { return marginDisplay; } set { marginDisplay = value; } }
        /// <summary>
        /// Процент наценки на чеке операции продажи
        /// </summary>
        public int? MarginInt
        {
            // Null until MARGIN receives text that int.TryParse accepts, and it keeps the last
            // parsed value after that.
            get
            {

                return _marginInt;
            }
        }
        public System.DateTime DELIVERY_DATE { get; set; }
        [TableField]
        public string BARCODE { get { return _barcode; } set { _barcode = value; } }
        /// <summary>
        /// True for the three prepayment item types only. Full and any other value give false.
        /// </summary>
        [TableField]
        public bool ISPREPAYMENT
        {
            get
            {
                return ItemType == ChequeItemType.PrepaymentFull ||
                  ItemType == ChequeItemType.PrepaymentPartial ||
                  ItemType == ChequeItemType.Prepayment;
            }
        }
        /// <summary>
        /// Zero maps to Full. Any other byte is cast to ChequeItemType without a range check, and
        /// the getter casts the enum back to a byte.
        /// </summary>
        public byte ITEM_TYPE
        {
            get { return (byte)ItemType; }
            set
            {
                var type = ChequeItemType.Full;
                if (value > 0)
                {
                    type = (ChequeItemType)value;
                }
                ItemType = type;
            }
        }
        public ChequeItemType ItemType { get; set; }
        public bool IsInternetOrder { get { return isInternetOrder; } set { isInternetOrder = value; } }

        /// <summary>
        /// Adds child nodes under root through Utils.AddNode, taking values from the getters.
        /// RATING, BONUS and MARGIN_BONUS therefore reflect the current quantity, and the PRICE
        /// node holds the rounded LOT_PRICE_VAT, not the discounted PRICE. Some nodes are
        /// conditional: the marking id when set, BONUS when non-zero, the categorical group when
        /// set, the accelerator pair when ID_GOODS_ACCEL is non-zero, and the prescription number
        /// and date when RECEPT_NO is not blank.
        /// </summary>
        public void ToXml(XmlDocument doc, XmlNode root, bool isLgotaRecipe = false)
        {
            Utils.AddNode(root, "ID_GOODS", ID_GOODS);
            Utils.AddNode(root, "ID_SCALING_RATIO", ID_SCALING_RATIO);
            Utils.AddNode(root, "QUANTITY", QUANTITY);
            Utils.AddNode(root, "PRICE", LOT_PRICE_VAT);
            Utils.AddNode(root, "SUMM_DISCOUNT", SUMM_DISCOUNT);
            Utils.AddNode(root, "SUMM", SUMM);
            Utils.AddNode(root, "ID_CHEQUE_ITEM_GLOBAL", ID_CHEQUE_ITEM_GLOBAL);
            Utils.AddNode(root, "ID_CHEQUE_GLOBAL", ID_CHEQUE_GLOBAL);
            Utils.AddNode(root, "ID_LOT_GLOBAL", ID_LOT_GLOBAL);
            Utils.AddNode(root, "UNIT_NAME", UNIT_NAME);
            Utils.AddNode(root, "RATING", RATING);
            Utils.AddNode(root, "VAT_SAL", (long)VAT_SAL);
            Utils.AddNode(root, "INTERNAL_BARCODE", INTERNAL_BARCODE);
            Utils.AddNode(root, "GOODS_NAME", GOODS_NAME);
            Utils.AddNode(root, "BEST_BEFORE", BEST_BEFORE);
            Utils.AddNode(root, "ID_STORE", (long)ID_STORE);
            Utils.AddNode(root, "STORE_MNEMOCODE", STORE_MNEMOCODE);
            Utils.AddNode(root, "ITEM_TYPE", (long)ITEM_TYPE);
            if (ID_KIZ_GLOBAL != Guid.Empty)
            {
                Utils.AddNode(root, "ID_KIZ_GLOBAL", ID_KIZ_GLOBAL);
            }
            if (BONUS != 0)
            {
                Utils.AddNode(root, "BONUS", (long)BONUS);
            }
            Utils.AddNode(root, "MARGIN_BONUS", MARGIN_BONUS);
            Utils.AddNode(root, "BONUS_PROVISOR", BONUS_PROVISOR);
            if (ID_CATEGORICAL_GROUPS_GLOBAL != Guid.Empty)
            {
                Utils.AddNode(root, "ID_CATEGORICAL_GROUPS_GLOBAL", ID_CATEGORICAL_GROUPS_GLOBAL);
            }
            if (ID_GOODS_ACCEL != 0)
            {
                Utils.AddNode(root, "ID_GOODS_ACCEL", ID_GOODS_ACCEL);
                Utils.AddNode(root, "ID_CHEQUE_ITEM_GLOBAL_ACCEL", ID_CHEQUE_ITEM_GLOBAL_ACCEL);
            }
            Utils.AddNode(root, "SALE_KIND", SALE_KIND);
            Utils.AddNode(root, "KEEP_CLIENT_PRICE", KEEP_CLIENT_PRICE);
            Utils.AddNode(root, "PROTECT_CODE", PROTECT_CODE);
            // Discount2MakeItemList never returns null, so the container node is always written,
            // even when it is empty. Each entry serialises itself into its own child node.
            if (Discount2MakeItemList != null)
            {
                XmlNode itemsNode = Utils.AddNode(root, "DISCOUNT_MAKE_ITEMS", (string)null);
                foreach (DISCOUNT2_MAKE_ITEM makeItem in Discount2MakeItemList)
                {
                    XmlNode itemNode = Utils.AddNode(itemsNode, "DISCOUNT_MAKE_ITEM", (string)null);
                    makeItem.ToXml(itemNode);
                }
            }
            // Only the prepayment source is nested, and PREPAYMENTDEST is not written.
            if (prepaymentSource != null)
            {
                prepaymentSource.ToXml(Utils.AddNode(root, "PREPAYMENT_SOURCE"));
            }
            if (!string.IsNullOrWhiteSpace(RECEPT_NO))
            {
                Utils.AddNode(root, "RECEPT_NO", RECEPT_NO);
                Utils.AddNode(root, "RECEPT_DATE", RECEPT_DATE);
            }
            if (_kiz != null)
            {
                // One KIZ node per marking entry, each written directly under root rather than
                // inside a wrapper node.
                foreach (KizItem kizItem in _kiz)
                {
                    kizItem.ToXml(Utils.AddNode(root, "KIZ"));
                }
            }
        }

        /// <summary>
        /// Formats the name, the quantity to three decimals, and the discount and sum to two
        /// decimals, using the current culture's number format, for example "Name Кол-во:2.000
        /// Скидка:10.00 Сумма:90.00".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} Кол-во:{1:#0.000} Скидка:{2:#0.00} Сумма:{3:#0.00}", GOODS_NAME, QUANTITY, SUMM_DISCOUNT, SUMM);
        }

        #region ICloneable Members

        /// <summary>
        /// The copy gets its own ItemValidator, so IDataErrorInfo queries on the copy check the
        /// copy and not the original.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone shares references. The validator, the discount list and the
            // prepayment source are replaced below, and so are the _kiz list and its entries, but
            // Barcodes, Cheque and PREPAYMENTDEST are still shared with the original.
            var copy = (CHEQUE_ONLINE_ITEM)this.MemberwiseClone();
            //копируем коллекции
            copy._validator = new ItemValidator(copy);
            copy._validationHandler = null;//на всякий случай, не хочется удалить валидацию из позиции-оригинала
            copy._discount2MakeItemList = new List<DISCOUNT2_MAKE_ITEM>();
            if (this._discount2MakeItemList != null)
            {
                foreach (var i in this._discount2MakeItemList)
                {
                    // Each discount entry comes from its own Clone, so adding or removing entries
                    // on the copy does not change the original's list.
                    DISCOUNT2_MAKE_ITEM copyItem = (DISCOUNT2_MAKE_ITEM)i.Clone();
                    copy._discount2MakeItemList.Add(copyItem);
                }
            }
            // A null source stays null. Otherwise the copy gets the source's Clone result instead
            // of the shared reference.
            copy.prepaymentSource = this.prepaymentSource == null ? null : (PrepaymentSource)this.prepaymentSource.Clone();
            // Rebuilt through the KizItem copy constructor, so Add on the copy changes only the
            // copy's list.
            copy._kiz = this._kiz == null ? null : this._kiz.Select(k => new KizItem(k)).ToList();
            return copy;
        }
        #endregion

        #region Код 

        private string _internalBarCode;

        private bool pkkn;

        private string market_action_image;

        #endregion

        #region Поля

        protected string code;

        protected System.Guid id_cheque_item_global;

        protected System.Guid id_cheque_global;

        protected long id_goods;

        protected long id_scaling_ratio;

        protected System.Guid id_lot_global;

        /// <summary>
        /// Raw quantity, read directly by RATING, MARGIN_BONUS and CalculateFields as well as
        /// through QUANTITY.
        /// </summary>
        protected decimal quantity;

        protected decimal summ_discount;

        protected decimal summ;

        protected string goods_name;

        protected string goods_english_name;

        /// <summary>
        /// Raw lot price with VAT and no rounding. LOT_PRICE_VAT rounds it only when read, and
        /// CalculateFields multiplies it unrounded.
        /// </summary>
        protected decimal price;

        protected string unit_name;

        /// <summary>
        /// Backing field for PRICE, independent of the lot price and not touched by
        /// CalculateFields.
        /// </summary>
        protected decimal priceDiscount;

        protected int vat_sal;

        #endregion

        protected string _storeMnemocode;
        private string _movementMnemocode;
        private int _idStore;
        private string box;
        private decimal? _pickedQuantity;

        protected string lot_name;

        protected string program_name;

        private UnloadState _unloadStatus;

        private string margin;

        private string marginDisplay;

        private int _bonus;

        private string _barcode;

        private bool isInternetOrder;

        private bool isGoodsDefect;

        protected string goodsNameShort;


        protected decimal _bonusSum = 0;

        private decimal _bonusProvisor = 0;

        private decimal _marginBonus = 0;

        public Guid idGoodsGlobal;

        /// <summary>
        /// Changed only through SNO's validated setter. It keeps the enum's default value until an
        /// accepted value arrives.
        /// </summary>
        private SNO_TYPE sno;

        int bonusUnit;

        private PrepaymentSource prepaymentSource;
        private PrepaymentSource prepaymentDest;

        protected decimal _accessible;

        protected string _storePlaceName;

        protected int scaling_ratio_factor;

        protected DateTime best_before;

        protected long idGoodsAccelerator;

        protected string goodsAcceleratorName;

        protected decimal rating_per_unit;

        protected string sale_kind;

        private CHEQUE_ONLINE cheque;

        protected string series_number;

        protected bool isInternetOrderItem;

        /// <summary>
        /// Nullable so that "never parsed" reads as null instead of zero.
        /// </summary>
        private int? _marginInt;

        /// <summary>
        /// Not assigned in this class, so it is null until other code sets it.
        /// </summary>
        public IList<string> Barcodes;

        private ValidationHandler _validationHandler;

        /// <summary>
        /// Created in the constructor for this instance and recreated in Clone for the copy.
        /// </summary>
        private ItemValidator _validator;

        private string market_actions;
        /// <summary>
        /// Backed by market_action_image, not by market_actions, which MARKET_ACTIONS uses.
        /// </summary>
        public string IS_MARKET_ACTION
        {
            get
            {
                return market_action_image;
            }
            set
            {
                market_action_image = value;
            }
        }

        public string MARKET_ACTIONS
        {
            get
            {
                return market_actions;
            }
            set
            {
                market_actions = value;
            }
        }

        private string _discounts;

        public string Discounts
        {
            get { return _discounts; }
        }

        /// <summary>
        /// Расчет всех теоретически возможных делаемых полей из сырых данных
        /// (SUM, SUM_SAVED, DISCOUNT_PERC, PRICE)
        /// Важно!!! LOT_PRICE_VAT не должен изменяться
        /// </summary>
        public void CalculateFields()
        {
            // The discount is the sum of AMOUNT over the entries whose DISABLE_PRINT_DISCOUNT_TEXT
            // is false, and flagged entries are left out entirely. The gross is quantity times raw
            // price, rounded with RoundSqlDecimal2, and the discount is subtracted from it. For
            // example, quantity 2, price 50.00 and discounts 10 and 4 (the 4 flagged) give a
            // discount of 10, a SUMM of 90 and a DISCOUNT_PERC of 10.
            if (IgnoreRecalc == true)
                return;
            // вычисляем скидку
            summ_discount = (_discount2MakeItemList != null ?
                                     (_discount2MakeItemList.Any() ? _discount2MakeItemList.Sum(dmi => dmi.DISABLE_PRINT_DISCOUNT_TEXT ? 0 : dmi.AMOUNT) : 0.00M) : 0.00M);
            // Rounding happens before the discount is subtracted, and nothing limits the result: a
            // discount larger than the gross gives a negative SUMM.
            summ = (quantity * price).RoundSqlDecimal2() - summ_discount;
            // Adding summ and summ_discount gives back the rounded gross, so the percentage is
            // relative to it. A zero gross yields 0 instead of dividing by zero.
            DISCOUNT_PERC = ((summ + summ_discount) == 0 ? 0 :
                summ_discount / (summ + summ_discount) * 100);
        }

        #region Специфические поля для интернет-заказов

        [TableField]
        public decimal LgotaCheckedQuantity { get; set; }
        #endregion

        #region Специфические для табл. LOTS и GOODS

        /// <summary>
        /// Документально оформленный срок годности
        /// </summary>
        private DateTime _lotDocDate;

        #endregion

        /// <summary>
        /// Идентификатор контракта
        /// </summary>
        private Guid _lotGosContractGoods;

        #region Поля для 5.2.5.28

        private bool _isAccel;
        #endregion

        private String _lotGosContract;
    }
}
