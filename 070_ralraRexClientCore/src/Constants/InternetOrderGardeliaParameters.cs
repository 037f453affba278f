/*
 * Holds internet-order settings and converts them to and from XML. The settings are a product
 * selection priority, flags that restrict adding goods and changing quantity, flags for online and
 * offline prepayment, and two lists of group rows. ToXml writes each scalar as a child element of
 * a named root, and each list row as an Item element with ID, GUID, TEXT and CODE children.
 * FromXml reads that layout back into a new instance. Any element missing from the input keeps the
 * constructor's default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.Client.Core.Constants
{
    public class InternetOrderGardeliaParameters
    {
        /// <summary>
        /// Written as an int element. FromXml reads it with an (int) cast, so non-numeric content
        /// throws FormatException instead of falling back to 0.
        /// </summary>
        [XmlProperty]
        public int ProductSelectionPriority { get; set; }

        /// <summary>
        /// В заказе через Интернет запрещена возможность добавления новых товаров
        /// </summary>
        [XmlProperty]
        public bool DisableAddNewGoods { get; set; }

        /// <summary>
        /// В заказе через Интернет запрещена возможность изменения количества товара
        /// </summary>
        [XmlProperty]
        public bool DisableIncreaseQuantity { get; set; }

        /// <summary>
        /// Предоплата онлайн
        /// </summary>
        [XmlProperty]
        public bool ForOnlinePrepayment { get; set; }

        /// <summary>
        /// Предоплата оффлайн
        /// </summary>
        [XmlProperty]
        public bool ForWithoutOnlinePrepayment { get; set; }

        /// <summary>
        /// Each row is written as an Item under this element's name. FromXml collects such Items
        /// from matching elements anywhere in the document, not only under the root.
        /// </summary>
        [XmlProperty]
        public List<DataRowItem> GroupsEnableAddToChequePrepayOnline { get; set; }

        /// <summary>
        /// Same shape and read rules as the online list, under its own element name.
        /// </summary>
        [XmlProperty]
        public List<DataRowItem> GroupsEnableAddToChequePrepayOffline { get; set; }


        /// <summary>
        /// FromXml relies on these defaults for any element absent from the input. The lists start
        /// empty so FromXml can AddRange into them, and so ToXml on a fresh instance never meets a
        /// null list.
        /// </summary>
        public InternetOrderGardeliaParameters()
        {
            ProductSelectionPriority = 0;
            DisableAddNewGoods = false;
            DisableIncreaseQuantity = false;
            ForOnlinePrepayment = false;
            ForWithoutOnlinePrepayment = false;
            GroupsEnableAddToChequePrepayOnline = new List<DataRowItem>();
            GroupsEnableAddToChequePrepayOffline = new List<DataRowItem>();
        }



        /// <summary>
        /// FromXml(XDocument) looks only for a root named XML, so this default is the name that
        /// reads back with it.
        /// </summary>
        public string ToXml(string aNodeName = "XML")
        {
            return ToXml(aNodeName, this);
        }

        /// <summary>
        /// Builds the whole tree in one expression. Bools become text through XElement's value
        /// conversion as true/false, which FromXml's bool cast accepts. Each list row becomes one
        /// Item, so an empty list still yields an empty container element. A null aValue throws
        /// NullReferenceException on the first property read. XDocument.ToString returns indented
        /// XML without a declaration.
        /// </summary>
        public static string ToXml(string aNodeName, InternetOrderGardeliaParameters aValue)
        {
            XDocument doc = new XDocument(
                    new XElement(aNodeName, new XElement("ProductSelectionPriority", aValue.ProductSelectionPriority),
                                            new XElement("DisableAddNewGoods", aValue.DisableAddNewGoods),
                                            new XElement("DisableIncreaseQuantity", aValue.DisableIncreaseQuantity),
                                            new XElement("ForOnlinePrepayment", aValue.ForOnlinePrepayment),
                                            new XElement("ForWithoutOnlinePrepayment", aValue.ForWithoutOnlinePrepayment),
                                            new XElement("GroupsEnableAddToChequePrepayOnline", aValue.GroupsEnableAddToChequePrepayOnline.Select(x =>
                                                                                                                      new XElement("Item", new XElement("ID", x.Id),
                                                                                                                                           new XElement("GUID", x.Guid),
                                                                                                                                           new XElement("TEXT", x.Text),
                                                                                                                                           new XElement("CODE", x.Code)
                                                                                                                                       )
                                                                                                        )
                                                        ),
                                           new XElement("GroupsEnableAddToChequePrepayOffline", aValue.GroupsEnableAddToChequePrepayOffline.Select(x =>
                                                                                                                      new XElement("Item", new XElement("ID", x.Id),
                                                                                                                                           new XElement("GUID", x.Guid),
                                                                                                                                           new XElement("TEXT", x.Text),
                                                                                                                                           new XElement("CODE", x.Code),
                                                                                                                                           new XElement("GUID", x.Guid)
                                                                                                                                       )
                                                                                                        )
                                                        )
                           )
                );
            return doc.ToString();
        }

        /// <summary>
        /// Malformed text makes XDocument.Parse throw XmlException before any instance is built.
        /// </summary>
        public static InternetOrderGardeliaParameters FromXml(string aXml)
        {
            XDocument doc = XDocument.Parse(aXml);
            return FromXml(doc);
        }

        public static InternetOrderGardeliaParameters FromXml(XDocument aDoc)
        {
            var res = new InternetOrderGardeliaParameters();

            // Precondition: the root element is named XML. Under any other root name rootElement
            // is null, and the next line throws NullReferenceException.
            var rootElement = aDoc.Element("XML");

            // Each scalar keeps its constructor default when its element is missing. When the
            // element is present, the explicit cast parses it. For example,
            // <ProductSelectionPriority>3</ProductSelectionPriority> gives 3, while empty text
            // throws FormatException.
            res.ProductSelectionPriority = rootElement.Element("ProductSelectionPriority") == null ? res.ProductSelectionPriority : (int)rootElement.Element("ProductSelectionPriority");
            res.DisableAddNewGoods = rootElement.Element("DisableAddNewGoods") == null ? res.DisableAddNewGoods : (bool)rootElement.Element("DisableAddNewGoods");
            res.DisableIncreaseQuantity = rootElement.Element("DisableIncreaseQuantity") == null ? res.DisableIncreaseQuantity : (bool)rootElement.Element("DisableIncreaseQuantity");
            res.ForOnlinePrepayment = rootElement.Element("ForOnlinePrepayment") == null ? res.ForOnlinePrepayment : (bool)rootElement.Element("ForOnlinePrepayment");
            res.ForWithoutOnlinePrepayment = rootElement.Element("ForWithoutOnlinePrepayment") == null ? res.ForWithoutOnlinePrepayment : (bool)rootElement.Element("ForWithoutOnlinePrepayment");
            // Descendants gathers Items from containers at any depth, and self-closing <Item/>
            // elements are skipped. A missing ID becomes 0 and a missing GUID becomes Guid.Empty.
            // The string casts give null for a missing CODE or TEXT. The let chain only carries
            // values forward. Arguments reach DataRowItem in the order ID, GUID, CODE, TEXT, not
            // the element order TEXT, CODE that ToXml writes.
            var xEgrpPOL = (from x in aDoc.Descendants("GroupsEnableAddToChequePrepayOnline").Elements("Item")
                           where !x.IsEmpty
                           let y = new { x, ID = x.Element("ID") == null ? 0 : (long)x.Element("ID") }
                           let z = new { y, gGUID = y.x.Element("GUID") == null ? Guid.Empty : (Guid)y.x.Element("GUID") }
                           let a = new { z, CODE = (string)z.y.x.Element("CODE") }
                           let b = new { a, TEXT = (string)a.z.y.x.Element("TEXT") }
                           select new DataRowItem(b.a.z.y.ID, b.a.z.gGUID, b.a.CODE, b.TEXT)).ToList();
            // Appends to the empty list from the constructor, so the result holds only the parsed
            // rows, in document order.
            res.GroupsEnableAddToChequePrepayOnline.AddRange(xEgrpPOL);

            // The offline list is read exactly like the online one, with the same defaults for a
            // missing ID or GUID.
            var xEgrf = (from x in aDoc.Descendants("GroupsEnableAddToChequePrepayOffline").Elements("Item")
                        where !x.IsEmpty
                        let y = new { x, ID = x.Element("ID") == null ? 0 : (long)x.Element("ID") }
                        let z = new { y, gGUID = y.x.Element("GUID") == null ? Guid.Empty : (Guid)y.x.Element("GUID") }
                        let a = new { z, CODE = (string)z.y.x.Element("CODE") }
                        let b = new { a, TEXT = (string)a.z.y.x.Element("TEXT") }
                        select new DataRowItem(b.a.z.y.ID, b.a.z.gGUID, b.a.CODE, b.TEXT)).ToList();

            res.GroupsEnableAddToChequePrepayOffline.AddRange(xEgrf);
            return res;
        }
    }
}
