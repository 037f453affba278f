/*
 * Holds a named set of stock-lot conditions, each made of a field, an operator and a value, and
 * converts that set to and from the XML text stored in one column. FiltersToXmlText wraps the
 * items in a FILTER root through Filters2Xml. FiltersFromXmlText parses the text and reads the
 * ITEM children of the root back through Xml2Filters. The controller uses this pair for saving and
 * loading, and the edit form binds directly to the Filters list.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.CommonEx.StockFilter.New.StockFilterEx
{
    /// <summary>
    /// Расширенный фильтр остатков (справочник STOCK_FILTER_EX): именованный набор условий на
    /// поля партий. Условия хранятся в колонке FILTER_XML как XML (элемент FILTER с ITEM).
    /// </summary>
    [Serializable]
    public class StockFilterEx : IBusinessObject
    {
        public const string FilterNode = "FILTER";
        private const string ItemNode = "ITEM";

        /// <summary>
        /// The field starts as an empty list and the setter replaces null with a new list, so
        /// Filters is never null.
        /// </summary>
        private List<StockFilterExItem> filters = new List<StockFilterExItem>();

        public long ID_STOCK_FILTER_EX { get; set; }

        public Guid ID_STOCK_FILTER_EX_GLOBAL { get; set; }

        public string NAME { get; set; }

        public List<StockFilterExItem> Filters
        {
            get { return filters; }
            set { filters = value ?? new List<StockFilterExItem>(); }
        }

        public long RowId
        {
            get { return ID_STOCK_FILTER_EX; }
        }

        public Guid RowGuid
        {
            get { return ID_STOCK_FILTER_EX_GLOBAL; }
        }

        public string RowText
        {
            get { return NAME; }
        }

        /// <summary>
        /// Условия элементами ITEM (FIELD, OPERATOR, VALUE) в узле parent; условия без поля
        /// пропускаются.
        /// </summary>
        public static void Filters2Xml(XmlNode parent, IList<StockFilterExItem> filters)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");
            if (filters == null)
                return;
            // When parent is the XmlDocument itself, its OwnerDocument is null, so the document is
            // taken from parent directly.
            XmlDocument doc = parent as XmlDocument ?? parent.OwnerDocument;
            foreach (StockFilterExItem filter in filters)
            {
                // Items without a FIELD are dropped when written, so blank grid rows never reach
                // the stored XML.
                if (filter == null || string.IsNullOrEmpty(filter.FIELD))
                    continue;
                XmlNode item = parent.AppendChild(doc.CreateElement(ItemNode));
                item.AppendChild(doc.CreateElement("FIELD")).InnerText = filter.FIELD;
                // An empty operator is stored as "=" and a null value as an empty string. An item
                // {FIELD="PRICE", OPERATOR=null, VALUE=null} therefore reads back as PRICE, "=",
                // "".
                item.AppendChild(doc.CreateElement("OPERATOR")).InnerText = string.IsNullOrEmpty(filter.OPERATOR) ? "=" : filter.OPERATOR;
                item.AppendChild(doc.CreateElement("VALUE")).InnerText = filter.VALUE ?? string.Empty;
            }
        }

        /// <summary>Условия из узла (элементы ITEM, как их пишет Filters2Xml).</summary>
        public static List<StockFilterExItem> Xml2Filters(XmlNode parent)
        {
            List<StockFilterExItem> result = new List<StockFilterExItem>();
            if (parent == null)
                return result;
            foreach (XmlNode node in parent.ChildNodes)
            {
                // Only ITEM children are read; any other element under the root is ignored. A
                // missing FIELD, OPERATOR or VALUE child reads as null through Text.
                if (node.Name != ItemNode)
                    continue;
                result.Add(new StockFilterExItem
                {
                    FIELD = Text(node, "FIELD"),
                    OPERATOR = Text(node, "OPERATOR"),
                    VALUE = Text(node, "VALUE")
                });
            }
            return result;
        }

        /// <summary>Текст колонки FILTER_XML: элемент FILTER с условиями.</summary>
        public string FiltersToXmlText()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.AppendChild(doc.CreateElement(FilterNode));
            Filters2Xml(root, filters);
            return doc.OuterXml;
        }

        /// <summary>Условия из текста колонки FILTER_XML (пусто - нет условий).</summary>
        public void FiltersFromXmlText(string xml)
        {
            // The list is reset before parsing, so empty text leaves no conditions. If LoadXml
            // throws, the object is also left with an empty list.
            filters = new List<StockFilterExItem>();
            if (string.IsNullOrEmpty(xml))
                return;
            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources that the text refers to are not fetched while
            // it is parsed.
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            filters = Xml2Filters(doc.DocumentElement);
        }

        private static string Text(XmlNode node, string name)
        {
            XmlNode child = node.SelectSingleNode(name);
            return child == null ? null : child.InnerText;
        }
    }
}
