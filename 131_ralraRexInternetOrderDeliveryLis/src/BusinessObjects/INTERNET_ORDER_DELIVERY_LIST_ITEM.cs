/*
 * Holds one item of a delivery list, linking the list id to an internet order id and carrying
 * order details such as state, number, dates, cheque sum, delivery address, barcode and comments.
 * ToXmlElement writes only the item id, the list id and the order id, each as a child element
 * named after its property, inside an INTERNET_ORDER_DELIVERY_LIST_ITEM element. The other
 * properties appear in no XML this class builds.
 */
using System;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;
using System.Xml.Linq;
using ralraRex.CommonEx;

namespace ralraRex.InternetOrderDeliveryList.BusinessObjects
{
    public class INTERNET_ORDER_DELIVERY_LIST_ITEM : ITableEditorItem
    {
        public Guid ID_INTERNET_ORDER_DELIVERY_LIST_ITEM_GLOBAL
        {
            get;
            set;
        }

        public Guid ID_INTERNET_ORDER_DELIVERY_LIST_GLOBAL
        {
            get;
            set;
        }

        public Guid ID_INTERNET_ORDER_GLOBAL
        {
            get;
            set;
        }

        public string DOCUMENT_STATE
        {
            get;
            set;
        }

        public string DOCUMENT_STATE_NAME
        {
            get;
            set;
        }

        public string NUMBER_DOC
        {
            get;
            set;
        }

        /// <summary>
        /// Non-nullable, so an item that has no date holds DateTime.MinValue instead of null.
        /// </summary>
        public DateTime DATE_CREATE
        {
            get;
            set;
        }

        public Guid ID_COURIER_SERVICE_GLOBAL
        {
            get;
            set;
        }

        public decimal CHEQUE_SUMM
        {
            get;
            set;
        }

        public DateTime DELIVERY_DATE
        {
            get;
            set;
        }

        public string DELIVERY_ADDRESS
        {
            get;
            set;
        }

        public string BARCODE
        {
            get;
            set;
        }

        public string COMMENTS
        {
            get;
            set;
        }

        /// <summary>
        /// Element order is fixed as item id, list id, order id; an unset Guid is written as all
        /// zeros, not left out.
        /// </summary>
        public XElement ToXmlElement()
        {
            return new XElement("INTERNET_ORDER_DELIVERY_LIST_ITEM"
                                , new XElement("ID_INTERNET_ORDER_DELIVERY_LIST_ITEM_GLOBAL", ID_INTERNET_ORDER_DELIVERY_LIST_ITEM_GLOBAL)
                                , new XElement("ID_INTERNET_ORDER_DELIVERY_LIST_GLOBAL",ID_INTERNET_ORDER_DELIVERY_LIST_GLOBAL)
                                , new XElement("ID_INTERNET_ORDER_GLOBAL", ID_INTERNET_ORDER_GLOBAL)
                );
        }
    }

}
