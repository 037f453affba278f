/*
 * Models one goods line of a state contract: specification and contract data, quantity and price,
 * flags, and per-person allocations. Validation runs through an ItemValidator built for the item,
 * which serves both the IDataErrorInfo indexer and its Error text. The control type is kept as an
 * enum but stored and serialized as a code string through GosContractGoodsContolTypeDescription.
 * Clone makes a new instance and copies values onto it with ObjectCopier.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;
using System.Collections.Generic;
using System.ComponentModel;
using System;
namespace ralraRex.Contracts.Client.GosContract.BusinessObject
{
    public class GOS_CONTRACT_GOODS : IValidatableItem, ITableEditorItem, ICloneable, IDataErrorInfo
    {
        /// <summary>
        /// Created once per instance and bound to this item; the IDataErrorInfo members below read
        /// their messages from it.
        /// </summary>
        private readonly ItemValidator objectValidator;
        public GOS_CONTRACT_GOODS()
        {
            objectValidator = new ItemValidator(this);
            // Starts as an empty list so allocations can be added at once, but the setter lets
            // callers replace it, including with null.
            GosContractPersonifications = new List<GOS_CONTRACT_PERSONIFICATION>();
        }
        /// <summary>
        ///   Primary key
        /// </summary>
        [XmlProperty]
        [DataProperty]
        public Guid ID_GOS_CONTRACT_GOODS { get; set; }
        /// <summary>
        ///   Идентификатор лекарственного средства
        /// </summary>
        [XmlProperty]
        [DataProperty]
        public long ID_GOODS { get; set; }
        [DataProperty]
        public string GOODS { get; set; }
        [DataProperty]
        public string PRODUCER { get; set; }
        /// <summary>
        ///   Наименование (из спецификации)
        /// </summary>
        [XmlProperty]
        [DataProperty]
        public string SPEC_NAME { get; set; }
        /// <summary>
        ///   Производитель (из специфиакции)
        /// </summary>
        [DataProperty]
        [XmlProperty]
        public string SPEC_PRODUCER { get; set; }
        /// <summary>
        ///   Ед изм (из спецификации)
        /// </summary>
        [XmlProperty]
        [DataProperty]
        public string SPEC_UNIT { get; set; }
        /// <summary>
        ///   Количество
        /// </summary>
        [DataProperty]
        [XmlProperty]
        public decimal QTY { get; set; }
        /// <summary>
        ///   Цена
        /// </summary>
        [DataProperty]
        [XmlProperty("PRICE")]
        public decimal PRICE { get; set; }
        /// <summary>
        ///   Ед. изм Контракта
        /// </summary>
        [DataProperty]
        [XmlProperty]
        public string DISPLAY_UNIT { get; set; }
        /// <summary>
        ///   СДС
        /// </summary>
        [DataProperty]
        [XmlProperty]
        public bool SUP_AGREEMENT { get; set; }
        /// <summary>
        ///   Кол-во СДС
        /// </summary>
        [DataProperty]
        [XmlProperty]
        public decimal SUP_AGREEMENT_QTY { get; set; }
        /// <summary>
        ///   Перепоставка
        /// </summary>
        [DataProperty]
        [XmlProperty]
        public bool OVER_SUPPLY { get; set; }
        /// <summary>
        ///   Комментарий
        /// </summary>
        [DataProperty]
        [XmlProperty]
        public string COMMENT { get; set; }
        /// <summary>
        /// Returns the same GOODS text as the explicit IValidatableItem.ItemText below.
        /// </summary>
        public string ItemText
        {
            get { return GOODS; }
        }
        /// <summary>
        /// Жизненно необходимый
        /// </summary>
        [DataProperty]
        public bool IMPORTANT { get; set; }
        [DataProperty]
        public decimal REG_PRICE { get; set; }
        [DataProperty]
        public decimal ADD_QTY { get; set; }
        [DataProperty]
        public DateTime REG_PRICE_DATE { get; set; }
        [DataProperty]
        public string LGOTA { get; set; }
        [DataProperty]
        public string MNN { get; set; }
        /// <summary>
        /// Код лекарственного средства (Код по справочнику «Контракты ИС, Ms_C»)
        /// </summary>
        [DataProperty]
        public string GOODS_CODE { get; set; }
        /// <summary>
        /// Has no mapping attributes, so it is set by code rather than loaded through those
        /// attributes.
        /// </summary>
        public Guid ID_GOS_CONTRACT { get; set; }
        /// <summary>
        /// The getter turns ControlType into its code, so it throws ArgumentOutOfRangeException if
        /// ControlType holds a value other than LS, TN or MNN. The setter parses without regard to
        /// case, so "mnn" becomes MNN, and an empty or unknown value becomes LS.
        /// </summary>
        [IgnoreCopy]
        [DataProperty]
        [XmlProperty]
        public string CONTROL_TYPE_CODE
        {
            get
            {
                var code = new GosContractGoodsContolTypeDescription(ControlType);
                return code.Code;
            }
            set
            {
                ControlType = GosContractGoodsContolTypeDescription.ParseOrDefault(value);
            }
        }
        /// <summary>
        /// Display text for the control type, derived on each read and excluded from equality
        /// checks by its attribute.
        /// </summary>
        [EqualityIgnore]
        public string CONTROL_TYPE_NAME
        {
            get
            {
                var code = new GosContractGoodsContolTypeDescription(ControlType);
                return code.Description;
            }
        }

        public GosContractGoodsContolType ControlType { get; set; }

        /// <summary>
        /// Derived and not stored; QTY 2.5 and PRICE 100 give 250. GOS_CONTRACT.GOODS_SUM adds
        /// these values together.
        /// </summary>
        public decimal SUMM
        {
            get { return QTY * PRICE; }
        }
        [DataProperty]
        public string DOSAGE { get; set; }

        public List<GOS_CONTRACT_PERSONIFICATION> GosContractPersonifications { get; set; }

        /// <summary>
        /// Copies this item's values onto the given target through ObjectCopier.
        /// </summary>
        public void CopyTo(GOS_CONTRACT_GOODS goods)
        {
            ObjectCopier.CopyTo(this, goods);
        }
        /// <summary>
        /// The clone is built through the constructor first, so it gets its own validator bound to
        /// the clone rather than this item's validator.
        /// </summary>
        public object Clone()
        {
            var clone = new GOS_CONTRACT_GOODS();
            CopyTo(clone);
            return clone;
        }
        /// <summary>
        /// The handler is stored per item and can be reached only through the IValidatableItem
        /// interface.
        /// </summary>
        ValidationHandler IValidatableItem.ValidationHandler { get; set; }
        /// <summary>
        /// Returns the validator's message for the named column, which binding code uses to show
        /// field errors.
        /// </summary>
        string IDataErrorInfo.this[string columnName]
        {
            get { return objectValidator[columnName]; }
        }
        string IValidatableItem.ItemText
        {
            get { return GOODS; }
        }
        public ItemValidator Validator
        {
            get { return objectValidator; }
        }
        string IDataErrorInfo.Error
        {
            get { return objectValidator.Error; }
        }
    }
}
