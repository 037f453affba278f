/*
 * Holds one row of an auction order, linked to its order through ID_AUCTION_ORDER and to a bid
 * through ID_AUCTION_BID. It copies the goods description fields (substance name, producer,
 * specification, trade name) and the quantity, price and sum. DisplayNameEx gives the captions
 * used for the visible columns. The constructor assigns a new global Guid and a quantity of 1, and
 * the database key and the order link have private setters, so this class itself never changes
 * them.
 */
namespace ralraRex.Auction.BusinessObjects
{
    using ralraRex.CommonEx.Base.ObjectController;
    using ralraRex.Interfaces;
    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Server;
    using System;
    using System.Data;


    public class AUCTION_ORDER_ITEM : IBusinessObject
    {
        public AUCTION_ORDER_ITEM()
        {
            ID_AUCTION_ORDER_ITEM_GLOBAL = Guid.NewGuid();
            // Quantity starts at 1, so a new row counts one unit unless changed.
            QUANTITY = 1;
        }


        [DataProperty]
        [XmlProperty]
        [TableField]
        [MapData(DbType.Int64, PrimaryKey = true)]
        public long ID_AUCTION_ORDER_ITEM { get; private set; }


        [TableField]
        [MapData(DbType.Guid)]
        [XmlProperty]
        [DataProperty]
        public Guid ID_AUCTION_ORDER_ITEM_GLOBAL { get; private set; }


        /// <summary>
        /// The setter is private, so this class cannot attach a row to an order; the link has to be
        /// filled in from outside the class.
        /// </summary>
        [XmlProperty]
        [TableField]
        [MapData(DbType.Int64)]
        [DataProperty]
        public long ID_AUCTION_ORDER { get; private set; }


        [DataProperty]
        [MapData(DbType.Int64)]
        [XmlProperty]
        [TableField]
        public long ID_AUCTION_BID { get; set; }


        [DisplayNameEx("Количество")]
        [MapData(DbType.Int32)]
        [XmlProperty]
        [TableField]
        [DataProperty]
        public int QUANTITY { get; set; }


        [DataProperty]
        [TableField]
        [MapData(DbType.String)]
        [XmlProperty]
        [DisplayNameEx("МНН")]
        public string SUBSTANCE_NAME { get; set; }


        [DataProperty]
        [XmlProperty]
        [TableField]
        [DisplayNameEx("Производитель")]
        [MapData(DbType.String)]
        public string GOODS_PRODUCER_INFO { get; set; }


        [DisplayNameEx("Характеристика")]
        [TableField]
        [DataProperty]
        [XmlProperty]
        [MapData(DbType.String)]
        public string SPECIFICATION_DESCRIPTION { get; set; }


        [MapData(DbType.String)]
        [XmlProperty]
        [DisplayNameEx("Торговое наименование")]
        [DataProperty]
        [TableField]
        public string GOODS_TRADE_NAME { get; set; }


        [DataProperty]
        [DisplayNameEx("Цена")]
        [MapData(DbType.Decimal)]
        [XmlProperty]
        [TableField]
        public decimal PRICE { get; set; }


        /// <summary>
        /// SUM is its own settable value; nothing in this class works it out from PRICE and
        /// QUANTITY.
        /// </summary>
        [DataProperty]
        [TableField]
        [MapData(DbType.Decimal)]
        [XmlProperty]
        [DisplayNameEx("Сумма")]
        public decimal SUM { get; set; }


        public Guid RowGuid
        {
            get { return ID_AUCTION_ORDER_ITEM_GLOBAL; }
        }


        public long RowId
        {
            get { return ID_AUCTION_ORDER_ITEM; }
        }


        /// <summary>
        /// Returns the numeric key as text, so every unsaved row shows "0".
        /// </summary>
        public string RowText
        {
            get { return ID_AUCTION_ORDER_ITEM.ToString(); }
        }
    }
}
