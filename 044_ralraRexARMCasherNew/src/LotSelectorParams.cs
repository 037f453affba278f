/*
 * Parameters for selecting lots by goods, goods groups and goods classifiers. ToXml turns them
 * into an XML document with a root node named XML, one block per non-empty array, and an UNDIVIDED
 * flag.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Параметры подбора LOT шаблонов
    /// </summary>
    public class LotSelectorParams
    {
        /// <summary>
        /// Товары
        /// </summary>
        public long[] Goods { get; set; }

        /// <summary>
        /// Группы
        /// </summary>
        public long[] Groups { get; set; }

        /// <summary>
        /// Группы товаров
        /// </summary>
        public Guid[] Classifiers { get; set; }

        /// <summary>
        /// Признак разделения списка
        /// </summary>
        public bool Undivided { get; set; }

        /// <summary>
        /// Во временную XML таблицу
        /// </summary>
        public XmlDocument ToXml()
        {
            var doc = new XmlDocument();
            var xml = Utils.AddNode(doc, "XML");
            // Null and empty arrays are both skipped, so no node is written for them.
            if (Goods != null && Goods.Length > 0)
            {
                ObjectXmlSerializer.ToXml(xml, Goods, "ID_GOODS", true);
            }
            if (Groups != null && Groups.Length > 0)
            {
                ObjectXmlSerializer.ToXml(xml, Groups, "ID_GOODS_GROUP", true);
            }
            if (Classifiers != null && Classifiers.Length > 0)
            {
                ObjectXmlSerializer.ToXml(xml, Classifiers, "ID_GOODS_CLASSIFIER", true);
            }
            // UNDIVIDED is written every time, even when all three arrays are empty. In that case
            // the document holds only this flag.
            Utils.AddNode(xml, "UNDIVIDED", Undivided);
            return doc;
        }
    }
}
