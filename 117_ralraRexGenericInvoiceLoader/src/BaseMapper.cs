/*
 * Abstract base for invoice mappers that also stores and restores mapper settings as XML. Load
 * reads an XML root holding MAPPER_TYPE and ENCODING, creates the matching TextMapper or
 * XmlMapper, sets its encoding and then calls Deserialize, which subclasses can override to read
 * the rest of the document. Save and Serialize write that same root back out. Subclasses supply
 * Process, which turns an invoice file into an XmlDocument, and Invoice, the parsed result.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Text;

namespace ralraRex.GenericInvoiceLoader
{
    public abstract class BaseMapper
    {
        /// <summary>
        /// Defaults to code page 1251. Load overwrites it from the settings and falls back to 1251
        /// when the stored name is not a known encoding.
        /// </summary>
        private Encoding encoding = Encoding.GetEncoding(1251);
        //Данные функции должны быть определены в наследниках
        //Функция обработки файла накладной
        public abstract XmlDocument Process(string fileName);

        //Свойство должно возвращать интерпритированную накладную
        public abstract object Invoice { get; }

        /// <summary>
        /// Finds the child named XML. On an XmlDocument that child is the root element, so a
        /// document with any other root yields null.
        /// </summary>
        public static XmlNode RootDeserialize(XmlNode doc)
        {
            //Корневой узел должен быть с именем XML
            return doc.SelectSingleNode("XML");
        }

        /// <summary>
        /// Returns null rather than throwing in four cases: the XML root is missing, MAPPER_TYPE is
        /// missing, MAPPER_TYPE is neither TEXT nor XML, or Deserialize raises XPathException. The
        /// encoding is set before Deserialize runs, so the subclass already sees it.
        /// </summary>
        public static BaseMapper Load(XmlDocument doc)
        {
            XmlNode node = RootDeserialize(doc);
            if (node == null) return null;
            BaseMapper mapper = null;
            //Определяем тип маппера
            XmlNode mapperNode = node.SelectSingleNode("MAPPER_TYPE");
            //Если узел не определен, возвращем null
            if (mapperNode == null) return null;
            switch (mapperNode.InnerText)
            {
                case "TEXT":
                    mapper = new TextMapper();
                    break;
                case "XML":
                     mapper = new XmlMapper();
                    break;
            }
            string encoding;
            if (mapper != null) 
            {
                encoding = ralraRex.MetaData.Core.Utils.GetString(
                    node, "ENCODING", Encoding.GetEncoding(1251).WebName);
                try
                {
                    mapper.encoding = Encoding.GetEncoding(encoding);
                }
                catch (ArgumentException ex)
                {
                    mapper.encoding = Encoding.GetEncoding(1251);
                }
                try
                {
                    mapper.Deserialize(doc);
                }
                catch (XPathException ex)
                {
                    return null;
                }
            }
            return mapper;
        }

        /// <summary>
        /// A missing file and malformed XML both give null. Other errors raised by XmlDocument.Load
        /// are not caught.
        /// </summary>
        public static BaseMapper Load(string fileName)
        {
            if (File.Exists(fileName)) 
            {
                XmlDocument xmlDocument = new XmlDocument();
                try
                {
                    xmlDocument.Load(fileName);
                }
                catch (XmlException ex)
                {
                    return null;
                }
                return Load(xmlDocument);
            }
            return null;
        }

        public static XmlDocument Save(BaseMapper mapper)
        {
            XmlDocument xmlDoc = new XmlDocument();
            mapper.Serialize(xmlDoc);
            return xmlDoc;
        }

        public Encoding Encoding { get { return encoding; } set { encoding = value; } }

        public virtual XmlNode Serialize(XmlNode node)
        {
            XmlNode result = ralraRex.MetaData.Core.Utils.AddNode(node, "XML", "");
            // Writes the MAPPER_TYPE values that Load switches on. A subclass other than
            // TextMapper or XmlMapper gets no MAPPER_TYPE, so Load would return null for its saved
            // settings.
            if (this is TextMapper)
            {
                ralraRex.MetaData.Core.Utils.AddNode(result, "MAPPER_TYPE", "TEXT");
            }
            else if (this is XmlMapper) ralraRex.MetaData.Core.Utils.AddNode(result, "MAPPER_TYPE", "XML");
            ralraRex.MetaData.Core.Utils.AddNode(result, "ENCODING", this.Encoding.WebName);
            return result;
        }

        public virtual XmlNode Deserialize(XmlNode node)
        {
            return BaseMapper.RootDeserialize(node);
        }
   }
}
