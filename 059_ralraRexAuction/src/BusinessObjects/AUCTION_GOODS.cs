/*
 * Defines the goods row linking a material resource to a specification position, plus a List
 * extension that serializes such rows into one XML string. ToXml builds an XML root and adds an
 * AUCTION_GOODS element per item, filled from ObjectXmlSerializer output. A new row gets only a
 * fresh global id; its IBusinessObject text is the numeric row id.
 */
using System;
using System.Collections.Generic;

using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using System.Xml;

namespace ralraRex.Auction.BusinessObjects
{
    public static class AUCTION_GOODS_Helper 
    {
        /// <summary>
        /// Конвертирует список в Xml
        /// </summary>
        /// <param name="goodsList"></param>
        public static string ToXml(this System.Collections.Generic.List<AUCTION_GOODS> goodsList)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode xmlRoot = Utils.AddNode(doc, "XML", null);

            foreach (AUCTION_GOODS goods in goodsList)
            {
                // The serializer's outer element is dropped: only the inner XML of its first child
                // goes into the AUCTION_GOODS element. If the list is empty, the root ends up with
                // no children.
                Utils.AddNode(xmlRoot, "AUCTION_GOODS").InnerXml = ObjectXmlSerializer.ToXml(goods).ChildNodes[0].InnerXml;
            }

            return doc.InnerXml;
        }
    }

    /// <summary>
    /// Подчинённые строки позиции спецификации
    /// </summary>
    public class AUCTION_GOODS : ralraRex.CommonEx.Base.ObjectController.IBusinessObject
    {
        /// <summary>
        /// This is the only value set here. ID_AUCTION_GOODS, ID_AUCTION_SPECIFICATION_ITEM and
        /// ID_GOODS all start at 0.
        /// </summary>
        public AUCTION_GOODS()
        {
            ID_AUCTION_GOODS_GLOBAL = Guid.NewGuid();
        }

        /// <summary>
        /// Идентификатор позиции мат. ресурса
        /// </summary>
        [XmlProperty()]
        [DataProperty()]
        public long ID_AUCTION_GOODS { get; private set; }

        /// <summary>
        /// Глобальный идентификатор позиции мат. ресурса
        /// </summary>
        [DataProperty()]
        [XmlProperty()]
        public Guid ID_AUCTION_GOODS_GLOBAL { get; private set; }

        /// <summary>
        /// Идентификатор позиции спецификации
        /// </summary>
        [DataProperty()]
        [XmlProperty()]
        public long ID_AUCTION_SPECIFICATION_ITEM { get; set; }

        /// <summary>
        /// Идентификатор мат. ресурса
        /// </summary>
        [XmlProperty()]
        [DataProperty()]
        public long ID_GOODS { get; set; }

        #region IBusinessObject Members

        public Guid RowGuid
        {
            get { return ID_AUCTION_GOODS_GLOBAL; }
        }

        public long RowId
        {
            get { return ID_AUCTION_GOODS; }
        }

        public string RowText
        {
            // RowText is the row id as a string, so a new unsaved row shows "0".
            get { return ID_AUCTION_GOODS.ToString(); }
        }

        #endregion
    }
}
