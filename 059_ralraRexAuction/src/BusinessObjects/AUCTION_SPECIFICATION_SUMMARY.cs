/*
 * Shows one bid against a specification item: the bid's ids, supplier, price values, goods names
 * and substance. Only BID_QUANTITY and SPECIFICATION_COMMENT can be set from outside; every other
 * value has a private setter and has to be filled in from outside this class. Row identity is
 * taken from the bid, not from the summary itself, and the constructor creates no Guid. As with
 * specification items, an ItemValidator bound to this instance and a handler set through the
 * interface connect it to validation.
 */
namespace ralraRex.Auction.BusinessObjects
{
    using System;
    using ralraRex.CommonEx.Base.ObjectController;
    using ralraRex.CommonEx.Base.Validation;
    using ralraRex.MetaData.Server;


    public class AUCTION_SPECIFICATION_SUMMARY : IBusinessObject, IValidatableItem
    {
        public AUCTION_SPECIFICATION_SUMMARY()
        {
            _validator = new ItemValidator(this);
        }


        /// <summary>
        /// RowId returns this bid id, so two summaries for the same bid report the same row id.
        /// </summary>
        [DataProperty]
        [XmlProperty]
        public long ID_AUCTION_BID { get; private set; }


        /// <summary>
        /// Nothing here assigns it, so RowGuid stays Guid.Empty until the value is filled in.
        /// </summary>
        [XmlProperty]
        [DataProperty]
        public Guid ID_AUCTION_BID_GLOBAL { get; private set; }


        /// <summary>
        /// Links the bid to the specification line by that line's global Guid, not by its numeric
        /// id.
        /// </summary>
        [XmlProperty]
        [DataProperty]
        public Guid ID_AUCTION_SPECIFICATION_ITEM_GLOBAL { get; private set; }


        [DataProperty]
        [XmlProperty]
        public int BID_QUANTITY { get; set; }


        [DataProperty]
        [XmlProperty]
        public string SPECIFICATION_COMMENT { get; set; }


        [DataProperty]
        [XmlProperty]
        public string DESCRIPTION_EX { get; private set; }


        [XmlProperty]
        [DataProperty]
        public string GOODS_TRADE_NAME { get; private set; }


        [DataProperty]
        [XmlProperty]
        public string GOODS_PRODUCER_INFO { get; private set; }


        [XmlProperty]
        [DataProperty]
        public decimal BID_PRICE { get; private set; }


        [XmlProperty]
        [DataProperty]
        public string BID_SUPPLIER_NAME { get; private set; }


        [XmlProperty]
        [DataProperty]
        public decimal BID_PRICE_NOWAT { get; private set; }


        [DataProperty]
        [XmlProperty]
        public string SUBSTANCE_NAME { get; private set; }


        public Guid RowGuid
        {
            get { return ID_AUCTION_BID_GLOBAL; }
        }


        public long RowId
        {
            get { return ID_AUCTION_BID; }
        }


        public string RowText
        {
            get { return string.Format("{0})", DESCRIPTION_EX); }
        }


        #region IValidatableItem members

        private ItemValidator _validator;

        private ValidationHandler _handler;


        /// <summary>
        /// Reachable only through an IValidatableItem reference; null until a handler is attached.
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
            // Validation messages name the item by DESCRIPTION_EX.
            get { return DESCRIPTION_EX; }
        }

        #endregion
    }
}
