using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ralraRex.InternetOrderDeliveryList.BusinessObjects
{
    /// <summary>
    /// Courier delivery list: the header loaded by SqlLoaderEx from PL_INTERNET_ORDER_DELIVERY_LIST,
    /// with its orders in Items.
    /// </summary>
    public class INTERNET_ORDER_DELIVERY_LIST
    {
        private readonly List<INTERNET_ORDER_DELIVERY_LIST_ITEM> items = new List<INTERNET_ORDER_DELIVERY_LIST_ITEM>();

        public Guid ID_INTERNET_ORDER_DELIVERY_LIST_GLOBAL
        {
            get;
            set;
        }

        /// <summary>
        /// Номер листа (DBO.FN_INTERNET_ORDER_DELIVERY_LIST_GENERATE_NEW_NUM у нового листа).
        /// </summary>
        public long NUMBER
        {
            get;
            set;
        }

        /// <summary>
        /// Курьер (одно из имён USP_GET_COURIER_NAMES).
        /// </summary>
        public string COURIER_NAME
        {
            get;
            set;
        }

        /// <summary>
        /// Created with the list, so the loader can append the items to it.
        /// </summary>
        public List<INTERNET_ORDER_DELIVERY_LIST_ITEM> Items
        {
            get { return items; }
        }

        /// <summary>
        /// The list's fragment for USP_INTERNET_ORDER_DELIVERY_LIST_SAVE: its id, number, courier and
        /// its items.
        /// </summary>
        public string ToXml()
        {
            return new XElement("INTERNET_ORDER_DELIVERY_LIST"
                                , new XElement("ID_INTERNET_ORDER_DELIVERY_LIST_GLOBAL", ID_INTERNET_ORDER_DELIVERY_LIST_GLOBAL)
                                , new XElement("NUMBER", NUMBER)
                                , new XElement("COURIER_NAME", COURIER_NAME ?? string.Empty)
                                , items.Select(item => item.ToXmlElement())
                ).ToString(SaveOptions.DisableFormatting);
        }
    }
}
