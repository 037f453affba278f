/*
 * Holds one auction order: a header with order and supply dates, supplier, store, status text,
 * comment, cancel reason and display name, plus a list of item rows. Attributes decide how each
 * property is handled: MapData ties it to a database column type, XmlProperty to serialization,
 * DataProperty to data exposure and TableField to table display. The constructor fills in the
 * identity and the starting values, and Validate runs the order through the shared validation
 * helpers.
 */
namespace ralraRex.Auction.BusinessObjects
{
    using ralraRex.CommonEx.Base.ObjectController;
    using ralraRex.CommonEx.Base.Validation;
    using ralraRex.Interfaces;
    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Core.MetaGe;
    using ralraRex.MetaData.Server;
    using Validation;
    using System;
    using System.Collections.Generic;
    using System.Data;


    public class AUCTION_ORDER : IBusinessObject, ITableEditorItem
    {
        /// <summary>
        /// STATUS is stored as a string, so values of this enum are not assigned to it anywhere in
        /// this class.
        /// </summary>
        public enum OrderStatus
        {
            InWork,
            Completed,
            Cancelled
        }


        /// <summary>
        /// Created once and never replaced, so Items always returns this same list and callers add
        /// or remove rows in place.
        /// </summary>
        private readonly List<AUCTION_ORDER_ITEM> _items = new List<AUCTION_ORDER_ITEM>();


        public AUCTION_ORDER()
        {
            // The global Guid exists from construction on, while ID_AUCTION_ORDER keeps its
            // default 0 because its setter is private and nothing here sets it.
            ID_AUCTION_ORDER_GLOBAL = Guid.NewGuid();
            // The status starts as a fixed text literal, not as an OrderStatus value.
            STATUS = "В РАБОТЕ";
            ORDER_DATE = DateTime.Now;
            // Nullable, so an order can exist with no supply date at all.
            SUPPLY_DATE = null;
        }


        public Guid RowGuid
        {
            get { return ID_AUCTION_ORDER_GLOBAL; }
        }


        public long RowId
        {
            get { return ID_AUCTION_ORDER; }
        }

        
        /// <summary>
        /// Returns NAME, which is null until someone sets it.
        /// </summary>
        public string RowText
        {
            get { return NAME; }
        }


        [XmlProperty]
        [MapData(DbType.Int64, PrimaryKey = true)]
        [DataProperty]
        [TableField]
        public long ID_AUCTION_ORDER { get; private set; }


        [MapData(DbType.Guid)]
        [XmlProperty]
        [DataProperty]
        [TableField]
        public Guid ID_AUCTION_ORDER_GLOBAL { get; private set; }


        [TableField]
        [MapData(DbType.DateTime)]
        [DataProperty]
        [XmlProperty]
        public DateTime ORDER_DATE { get; set; }


        [DataProperty]
        [TableField]
        [MapData(DbType.DateTime)]
        [XmlProperty]
        public DateTime? SUPPLY_DATE { get; set; }


        [XmlProperty]
        [TableField]
        [MapData(DbType.Int64)]
        [DataProperty]
        public long ID_SUPPLIER { get; set; }


        [MapData(DbType.String)]
        [XmlProperty]
        [DataProperty]
        [TableField]
        public string STATUS { get; set; }


        [TableField]
        [XmlProperty]
        [DataProperty]
        [MapData(DbType.Int64)]
        public long ID_STORE { get; set; }


        [TableField]
        [DataProperty]
        [XmlProperty]
        [MapData(DbType.String)]
        public string COMMENT { get; set; }


        [DataProperty]
        [MapData(DbType.String)]
        [XmlProperty]
        [TableField]
        public string CANCEL_REASON { get; set; }


        /// <summary>
        /// Unlike the other properties, NAME has no MapData or TableField attribute.
        /// </summary>
        [XmlProperty]
        [DataProperty]
        public string NAME { get; set; }


        /// <summary>
        /// Serialized under the element name "ITEMS" and has no setter, so only the list's contents
        /// can change.
        /// </summary>
        [XmlProperty("ITEMS")]
        public List<AUCTION_ORDER_ITEM> Items
        {
            get { return _items; }
        }


        public bool Validate()
        {
            var args = new ValidationArgs(this);

            // An AuctionOrderValidationError for this order is added to the arguments before they
            // are evaluated.
            args.AddError(new AuctionOrderValidationError(this));

            // Whether validation passes is decided by this helper from the collected arguments.
            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(args);
        }
    }
}
