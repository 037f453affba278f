/*
 * Order record whose upper-case properties mirror stored columns, with typed wrappers and an
 * explicit IOrder implementation that lets shared order code work against it. The wrappers hold no
 * state of their own: each reads and writes an underlying column property, so both views stay in
 * step. Items and Persons start empty in the constructor and, like the wrappers marked XmlIgnore,
 * are left out of XML serialization. Equality and hashing use ID_ESHOP_ORDER alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.EShop.Interfaces.Interfaces;

namespace ralraRex.EShop.Data.Models
{
    public class ESHOP_ORDER : ITableEditorItem, IOrder
    {
        #region ctor

        /// <summary>
        /// Both collections start empty, so the interface getters below can call Cast on them
        /// without a null check.
        /// </summary>
        public ESHOP_ORDER()
        {
            Items = new List<ESHOP_ORDER_ITEM>();
            Persons = new List<ESHOP_PERSON>();
        }

        public override string ToString()
        {
            return string.Format("ID_ESHOP_ORDER = {0}, EXTERNAL_ID = {1}", ID_ESHOP_ORDER, EXTERNAL_ID);
        }

        #endregion

        #region properties

        public Guid ID_ESHOP_ORDER { get; set; }
        public Guid? ID_WHOLESALE_BID { get; set; }
        public string EXTERNAL_ID { get; set; }
        /// <summary>
        /// Raw status number; Status and IOrder.Status convert it to and from OrderStatus.
        /// </summary>
        public int STATUS { get; set; }
        public decimal SUM { get; set; }
        public string BARCODE { get; set; }
        /// <summary>
        /// Nullable: PaymentType reads it with .Value, so an order with no payment type throws
        /// InvalidOperationException there.
        /// </summary>
        public byte? PAYMENT_TYPE { get; set; }
        public bool IS_HOME_DELIVERY { get; set; }
        public DateTime? DELIVERY_DATE_FROM { get; set; }
        public DateTime? DELIVERY_DATE_TO { get; set; }
        public string COMMENT { get; set; }
        public Guid? ID_ESHOP_DELIVERY_POINT { get; set; }
        public Guid? ID_OPERATOR { get; set; }
        public Guid? ID_PACKER { get; set; }
        public byte RECEPTION_TYPE { get; set; }
        public string RETURN_COMMENT { get; set; }
        public int SEQ { get; set; }
        public Guid? ID_ESHOP_INCOMING_DATA { get; set; }
        public Guid? ID_ESHOP_REGIONS_GLOBAL { get; set; }
        public bool IS_PRINTED { get; set; }
        public string MANAGER_NAME { get; set; }

        /// <summary>
        /// FULL_NAME, PHONE and ADDRESS are excluded from XML serialization.
        /// </summary>
        [XmlIgnore]
        public string FULL_NAME { get; set; }
        [XmlIgnore]
        public string PHONE { get; set; }
        [XmlIgnore]
        public string ADDRESS { get; set; }


        [XmlIgnore]
        public bool NeedCheque { get; set; }
        [XmlIgnore]
        public OrderStatus Status
        {
            get
            {
                return (OrderStatus)STATUS;
            }
            set
            {
                STATUS = (int)value;
            }
        }

        /// <summary>
        /// An unset incoming-data id reads as Guid.Empty; assigning Guid.Empty stores Guid.Empty,
        /// not null.
        /// </summary>
        public Guid IdIncomingData
        {
            get { return ID_ESHOP_INCOMING_DATA ?? Guid.Empty; }
            set { ID_ESHOP_INCOMING_DATA = value; }
        }

        public DateTime? DeliveryDateFrom
        {
            get
            {
                return DELIVERY_DATE_FROM;
            }
            set
            {
                DELIVERY_DATE_FROM = value;
            }
        }
        public DateTime? DeliveryDateTo
        {
            get
            {
                return DELIVERY_DATE_TO;
            }
            set
            {
                DELIVERY_DATE_TO = value;
            }
        }

        /// <summary>
        /// The getter throws InvalidOperationException when PAYMENT_TYPE is null; the setter
        /// narrows the enum value to a byte.
        /// </summary>
        [XmlIgnore]
        public OrderPaymentType PaymentType
        {
            get
            {
                return (OrderPaymentType)PAYMENT_TYPE.Value;
            }
            set
            {
                PAYMENT_TYPE = (byte)value;
            }
        }

        /// <summary>
        /// The setter keeps only whether the value equals HomeDelivery, so every other value reads
        /// back as Pickup.
        /// </summary>
        [XmlIgnore]
        public OrderDeliveryType DeliveryType
        {
            get
            {
                return IS_HOME_DELIVERY ? OrderDeliveryType.HomeDelivery : OrderDeliveryType.Pickup;
            }
            set
            {
                IS_HOME_DELIVERY = value == OrderDeliveryType.HomeDelivery;
            }
        }

        [XmlIgnore]
        public string Comment
        {
            get
            {
                return this.COMMENT;
            }
            set
            {
                this.COMMENT = value;
            }
        }

        [XmlIgnore]
        public List<ESHOP_ORDER_ITEM> Items { get; set; }

        [XmlIgnore]
        public List<ESHOP_PERSON> Persons { get; set; }

        /// <summary>
        /// Each read builds a new list, so adding to or removing from the returned list leaves
        /// Persons unchanged unless it is assigned back; the setter throws InvalidCastException if
        /// any element is not an ESHOP_PERSON.
        /// </summary>
        [XmlIgnore]
        List<IPerson> IOrder.Persons
        {
            get { return Persons.Cast<IPerson>().ToList(); }
            set { Persons = value.Cast<ESHOP_PERSON>().ToList(); }
        }

        /// <summary>
        /// The interface id is the external id, not ID_ESHOP_ORDER.
        /// </summary>
        [XmlIgnore]
        string IOrder.Id
        {
            get { return EXTERNAL_ID; }
            set { EXTERNAL_ID = value; }
        }

        /// <summary>
        /// A missing delivery point reads as Guid.Empty.
        /// </summary>
        [XmlIgnore]
        Guid IOrder.IdDeliveryPoint
        {
            get { return ID_ESHOP_DELIVERY_POINT ?? Guid.Empty; }
            set { ID_ESHOP_DELIVERY_POINT = value; }
        }

        [XmlIgnore]
        decimal IOrder.Sum
        {
            get { return SUM; }
            set { SUM = value; }
        }

        /// <summary>
        /// Behaves like IOrder.Persons: the getter returns a copy, and the setter requires every
        /// element to be an ESHOP_ORDER_ITEM.
        /// </summary>
        [XmlIgnore]
        List<IOrderItem> IOrder.Items
        {
            get { return Items.Cast<IOrderItem>().ToList(); }
            set { Items = value.Cast<ESHOP_ORDER_ITEM>().ToList(); }
        }

        [XmlIgnore]
        OrderStatus IOrder.Status
        {
            get { return Status; }
            set { Status = value; }
        }


        /// <summary>
        /// Although typed Guid?, this getter never returns null: an unset region reads as
        /// Guid.Empty.
        /// </summary>
        [XmlIgnore]
        Guid? IOrder.IdEshopRegion
        {
            get { return ID_ESHOP_REGIONS_GLOBAL ?? Guid.Empty; }
            set { ID_ESHOP_REGIONS_GLOBAL = value; }
        }

        [XmlIgnore]
        string IOrder.ManagerName
        {
            get { return MANAGER_NAME; }
            set { MANAGER_NAME = value; }
        }
        #endregion

        /// <summary>
        /// Two orders are equal when their ID_ESHOP_ORDER values match, whatever their other fields
        /// hold. Two orders whose id is still Guid.Empty therefore compare equal and share a hash
        /// code, which matters when new orders are kept in sets or used as dictionary keys.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as ESHOP_ORDER;
            if (other == null)
                return false;

            return this.ID_ESHOP_ORDER == other.ID_ESHOP_ORDER;
        }

        public override int GetHashCode()
        {
            return this.ID_ESHOP_ORDER.GetHashCode();
        }
    }
}
