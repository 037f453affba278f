/*
 * Defines the bid (price offer) business object and a List extension that turns bids into one XML
 * string. ToXml makes a document with an XML root, serializes each bid with ObjectXmlSerializer
 * and copies that result's body into its own AUCTION_BID element under the root. A new bid gets a
 * fresh global id and a quantity of 1. Its IBusinessObject members expose the global id, the row
 * id and the supplier name.
 */
using System;
using System.Collections.Generic;

using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx.Base.Validation;
using System.Xml;

namespace ralraRex.Auction.BusinessObjects
{
    public static class AUCTION_BID_Helper
    {
        /// <summary>
        /// Конвертирует список предложений в Xml
        /// </summary>
        /// <param name="bidList"></param>
        public static string ToXml(this System.Collections.Generic.List<AUCTION_BID> bidList)
        {
            // An empty list still yields a document holding just the XML root, with no AUCTION_BID
            // children.
            XmlDocument doc = new XmlDocument();
            XmlNode xmlRoot = Utils.AddNode(doc, "XML", null);

            foreach (AUCTION_BID bid in bidList)
            {
                // Only the inner XML of the serializer result's first child is copied, so whatever
                // element name the serializer gives that child is replaced by AUCTION_BID.
                Utils.AddNode(xmlRoot, "AUCTION_BID").InnerXml = ObjectXmlSerializer.ToXml(bid).ChildNodes[0].InnerXml;
            }

            return doc.InnerXml;
        }
    }

    public class AUCTION_BID : ralraRex.CommonEx.Base.ObjectController.IBusinessObject
    {
        /// <summary>
        /// Конструктор объекта
        /// </summary>
        public AUCTION_BID()
        {
            // Every new instance gets its own Guid, so two bids built in memory never share a
            // RowGuid even while both have ID_AUCTION_BID still 0.
            ID_AUCTION_BID_GLOBAL = Guid.NewGuid();
            // A new bid starts with quantity 1 rather than the int default of 0.
            SUPPLIER_QUANTITY = 1;
        }
        
        /// <summary>
        /// Идентификатор аукциона
        /// </summary>
        [DataProperty()]
        [XmlProperty()]
        public long ID_AUCTION { get; private set; }

        /// <summary>
        /// Идентификатор заявки
        /// </summary>
        [XmlProperty()]
        [DataProperty()]
        public long ID_AUCTION_BID { get; private set; }

        /// <summary>
        /// Глобальный идентификатор заявки
        /// </summary>
        [XmlProperty()]
        [DataProperty()]
        public Guid ID_AUCTION_BID_GLOBAL { get; private set; }


        /// <summary>
        /// Идентификатор поставщика
        /// </summary>
        [XmlProperty()]
        [DataProperty()]
        public long ID_SUPPLIER { get; set; }

        /// <summary>
        /// Глоьальный идентификатор договора
        /// </summary>
        [XmlProperty()]
        [DataProperty()]
        public Guid ID_CONTRACTS_GLOBAL { get; set; }

        /// <summary>
        /// Наименование поставщика
        /// </summary>
        [XmlProperty()]
        [DataProperty()]
        public string SUPPLIER_NAME { get; private set; }


        /// <summary>
        /// Идентификатор строки спецификации
        /// </summary>
        [XmlProperty()]
        [DataProperty()]
        public long ID_AUCTION_GOODS { get; set; }

        /// <summary>
        /// Цена поставщика
        /// </summary>
        [XmlProperty()]
        [DataProperty()]
        public decimal SUPPLIER_PRICE { get; set; }

        /// <summary>
        /// Количество поставщика
        /// </summary>
        [XmlProperty()]
        [DataProperty()]
        public int SUPPLIER_QUANTITY { get; set; }


        /// <summary>
        /// Unlike AUCTION.DATE_DELETED this date is nullable, and the separate DELETED flag holds
        /// the deleted state itself.
        /// </summary>
        [XmlProperty()]
        [DataProperty()]
        public DateTime? DATE_DELETED { get; private set; }

        /// <summary>
        /// Признак удалённой записи
        /// </summary>
        [XmlProperty()]
        [DataProperty()]
        public bool DELETED { get; set; }


        #region IBusinessObject Members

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
            // SUPPLIER_NAME has a private setter and nothing in this class sets it, so RowText is
            // null until the name is filled.
            get { return SUPPLIER_NAME; }
        }

        #endregion
    }
}
