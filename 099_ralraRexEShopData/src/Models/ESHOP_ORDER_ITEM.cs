/*
 * Order line record whose upper-case properties mirror stored columns. Status and the explicit
 * IOrderItem members read and write those same columns, so the typed and raw views stay in step.
 */
using System;
using System.Xml.Serialization;
using ralraRex.EShop.Interfaces.Interfaces;

namespace ralraRex.EShop.Data.Models
{
    public class ESHOP_ORDER_ITEM : IOrderItem
    {
        public Guid ID_ESHOP_ORDER_ITEM { get; set; }
        public Guid ID_ESHOP_ORDER { get; set; }
        public Guid ID_P_LIST_GOODS_ITEM { get; set; }
        public int QUANTITY { get; set; }
        public decimal PRICE { get; set; }
        /// <summary>
        /// Raw item status number; Status converts it to and from OrderItemStatus.
        /// </summary>
        public int STATUS { get; set; }
        /// <summary>
        /// Item type is stored as a byte; IOrderItem.Type casts it to OrderItemType on read and
        /// narrows the enum back to a byte on write.
        /// </summary>
        public byte TYPE { get; set; }

        public OrderItemStatus Status
        {
            get
            {
                return (OrderItemStatus)STATUS;
            }
            set
            {
                STATUS = (int)value;
            }
        }

        OrderItemType IOrderItem.Type
        {
            get
            {
                return (OrderItemType)this.TYPE;
            }
            set
            {
                this.TYPE = (byte)value;
            }
        }

        [XmlIgnore]
        Guid IOrderItem.IdPriceListGoodsItem
        {
            get
            {
                return this.ID_P_LIST_GOODS_ITEM;
            }
            set
            {
                this.ID_P_LIST_GOODS_ITEM = value;
            }
        }

        [XmlIgnore]
        int IOrderItem.Quantity
        {
            get
            {
                return this.QUANTITY;
            }
            set
            {
                this.QUANTITY = value;
            }
        }

        [XmlIgnore]
        decimal IOrderItem.Price
        {
            get
            {
                return this.PRICE;
            }
            set
            {
                this.PRICE = value;
            }
        }
    }
}
