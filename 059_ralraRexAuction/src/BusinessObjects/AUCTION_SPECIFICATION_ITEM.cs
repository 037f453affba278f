/*
 * Holds one line of an auction specification: substance, description, unit, quantity, planned and
 * contract prices, shelf life and a deletion date. Besides the row identity interfaces it takes
 * part in validation through an ItemValidator created for this instance and a handler that callers
 * attach. The constructor sets the defaults: a new Guid, quantity 1, shelf life 12, and the
 * validator.
 */
namespace ralraRex.Auction.BusinessObjects
{
    using System;
    using ralraRex.CommonEx.Base.ObjectController;
    using ralraRex.CommonEx.Base.Validation;
    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Core.MetaGe;
    using ralraRex.MetaData.Server;


    [Serializable]
    public class AUCTION_SPECIFICATION_ITEM : IBusinessObject, ITableEditorItem, IValidatableItem
    {
        public AUCTION_SPECIFICATION_ITEM()
        {
            ID_AUCTION_SPECIFICATION_ITEM_GLOBAL = Guid.NewGuid();
            QUANTITY = 1;
            SHELF_LIFE = 12;
            // The validator is bound to this object once, and the Validator property returns that
            // same instance every time.
            _validator = new ItemValidator(this);
        }


        /// <summary>
        /// MNEMOCODE carries none of the attributes the other properties use.
        /// </summary>
        public string MNEMOCODE { get; set; }


        [XmlProperty]
        [DataProperty]
        [TableField]
        public Guid ID_AUCTION_SPECIFICATION_ITEM_GLOBAL { get; private set; }


        [DataProperty]
        [TableField]
        [XmlProperty]
        public long ID_AUCTION_SPECIFICATION_ITEM { get; private set; }


        [DataProperty]
        [XmlProperty]
        [TableField]
        public long ID_SUBSTANCE { get; set; }


        [XmlProperty]
        [TableField]
        [DataProperty]
        public string SUBSTANCE_NAME { get; set; }


        [XmlProperty]
        [TableField]
        [DataProperty]
        public string DESCRIPTION { get; set; }


        [XmlProperty]
        [DataProperty]
        [TableField]
        public string UNIT { get; set; }


        [XmlProperty]
        [DataProperty]
        [TableField]
        public int QUANTITY { get; set; }


        [DataProperty]
        [XmlProperty]
        [TableField]
        public decimal PRICE_PLAN { get; set; }


        [TableField]
        [XmlProperty]
        [DataProperty]
        public decimal PRICE_CONTRACT { get; set; }


        [XmlProperty]
        [DataProperty]
        [TableField]
        public int SHELF_LIFE { get; set; }


        /// <summary>
        /// Not nullable, so a row with no deletion date holds DateTime.MinValue.
        /// </summary>
        [DataProperty]
        [XmlProperty]
        [TableField]
        public DateTime DATE_DELETED { get; set; }


        public Guid RowGuid
        {
            get { return ID_AUCTION_SPECIFICATION_ITEM_GLOBAL; }
        }

        public long RowId
        {
            get { return ID_AUCTION_SPECIFICATION_ITEM; }
        }

        public string RowText
        {
            // For example, DESCRIPTION "Tablets", QUANTITY 10 and UNIT "pack" give "Tablets (10
            // pack)"; null parts become empty text.
            get { return string.Format("{0} ({1} {2})", DESCRIPTION, QUANTITY, UNIT); }
        }


        #region IValidatableItem members

        private ItemValidator _validator;

        private ValidationHandler _handler;


        /// <summary>
        /// Implemented explicitly, so the handler can only be read or set through an
        /// IValidatableItem reference; it stays null until set.
        /// </summary>
        ValidationHandler IValidatableItem.ValidationHandler
        {
            get { return _handler; }
            set { _handler = value; }
        }

        public ItemValidator Validator
        {
             get { return _validator; }
        }

        string IValidatableItem.ItemText
        {
            // Validation messages name the item by DESCRIPTION, which can be null.
            get { return DESCRIPTION; }
        }

        #endregion

    }
}
