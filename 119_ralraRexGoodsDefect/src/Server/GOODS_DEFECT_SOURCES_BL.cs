/*
 * Keeps the list of act data sources in an XML file in the application folder: an XML root holding
 * SOURCE elements, each with an ID_GOODS_DEFECT_SOURCES_GLOBAL child. Every public method reloads
 * the whole file, and SaveSource and DeleteSource write it back in full, so the only state kept
 * between calls is the file path. SelectNode returns the id element of the first matching SOURCE,
 * and callers take its ParentNode to reach the SOURCE element itself. When the file is missing,
 * LoadSource returns a new source, GetSourceList returns an empty list, DeleteSource does nothing
 * and SaveSource creates the file.
 */
namespace ralraRex.GoodsDefect.Server
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.IO;
    using System.Xml;
    using ralraRex.GoodsDefect.BusinessObjects;
    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Server;

    /// <summary>
    /// Класс для работы с источниками акта СП
    /// </summary>
    public class GOODS_DEFECT_SOURCES_BL
    {
         /// <summary>
         /// Resolved once per instance, so all methods of one instance work on the same file.
         /// </summary>
         private string fileName = Utils.AppDir("ralraRex.GoodsDefectSources.xml");
        #region Источники акта СП
        /// <summary>
        /// Имя файла
        /// </summary>
        public string FileName { get { return fileName; } }
        /// <summary>
        /// Загрузка источника по идентификатору id_global
        /// </summary>
        /// <param name="id_global">идентификатор</param>
        /// <returns></returns>
        public GOODS_DEFECT_SOURCES LoadSource(Guid id_global)
        {
            if (File.Exists(fileName))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(fileName);
                XmlNode node = SelectNode(doc, id_global);
                if (node != null)
                    return new GOODS_DEFECT_SOURCES(node.ParentNode);
            }
            // With no file or no match, a new source with a fresh Guid and a default name is
            // returned; it reaches the file only through SaveSource.
            return new GOODS_DEFECT_SOURCES() { ID_GOODS_DEFECT_SOURCES_GLOBAL = Guid.NewGuid(), NAME = "Новый источник" };
        }
        /// <summary>
        /// Выбор элемента из Xml
        /// </summary>
        /// <param name="id_global"></param>
        /// <returns></returns>
        private XmlNode SelectNode(XmlNode doc, Guid id_global)
        {
            // Expects the document root to be named XML, as SaveSource writes it.
            XmlNode root = doc.SelectSingleNode("/XML");
            XmlNodeList list = root.SelectNodes("SOURCE");
            foreach (XmlNode node1 in list)
            {
                XmlNode id_node = node1.SelectSingleNode("ID_GOODS_DEFECT_SOURCES_GLOBAL");
                // The comparison is textual against Guid.ToString(), which gives lower-case
                // hyphenated digits, so the stored id must be in that same form to match.
                if (id_node.InnerText == id_global.ToString())
                    return id_node;
            }
            return null;
        }
        /// <summary>
        /// Загрузка списка источников
        /// </summary>
        /// <returns></returns>
        public List<GOODS_DEFECT_SOURCES> GetSourceList()
        {
            List<GOODS_DEFECT_SOURCES> res = new List<GOODS_DEFECT_SOURCES>();
            if (!File.Exists(fileName))
                return res;
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            XmlNodeList list = doc.SelectNodes("/XML/SOURCE");
       
            foreach (XmlNode node in list)
            {
                res.Add(new GOODS_DEFECT_SOURCES(node));
            }
            return res;
        }
        /// <summary>
        /// Сохранение источника в XML-файле
        /// </summary>
        /// <param name="obj"></param>
        public void SaveSource(GOODS_DEFECT_SOURCES obj)
        {
            if (obj == null)
                return;
            XmlDocument doc = new XmlDocument();
            XmlNode root;
            if (File.Exists(fileName))
            {
                doc.Load(fileName);
               root = doc.SelectSingleNode("/XML");
            }
            else
            {
              // For a missing file the root is created in an empty document, and doc.Save later
              // creates the file.
              root = Utils.AddNode(doc, "XML");
            }
            XmlNode node = SelectNode(doc, obj.ID_GOODS_DEFECT_SOURCES_GLOBAL);
            XmlNode sourceNode;
            if (node != null)
                sourceNode = node.ParentNode;
            else
                sourceNode = Utils.AddNode(root, "SOURCE");
            // Clears the existing children and attributes so ToXml rewrites the source from
            // scratch and leaves no stale fields.
            sourceNode.RemoveAll();
            obj.ToXml(sourceNode);

            doc.Save(fileName);
        }
        /// <summary>
        /// Удаление источника из XML-файла
        /// </summary>
        /// <param name="obj"></param>
        public void DeleteSource(GOODS_DEFECT_SOURCES obj)
        {
            if (obj == null)
                return;
            if (!File.Exists(fileName))
                return;
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            XmlNode node = SelectNode(doc, obj.ID_GOODS_DEFECT_SOURCES_GLOBAL);
            if (node == null)
                return;
            XmlNode root = doc.SelectSingleNode("/XML");
            XmlNode sourceNode = node.ParentNode;
            // Only the first SOURCE with this id is removed, because SelectNode stops at the first
            // match.
            root.RemoveChild(sourceNode);
            doc.Save(fileName);
        }
       
        #endregion
    }
 
}
