/*
 * Loads operational requests, their items, their lots and their links to document items by running
 * stored procedures through DataService_BL, then maps the first table of each result into a typed
 * list with a SqlLoader bound to that row type. Methods that take several request ids first wrap
 * each id in a REQUEST_OPERATIONAL element under an XML root and send that markup as one quoted
 * argument. Save goes the other way: it serializes one request to XML and passes it as a typed
 * parameter.
 */
using System;
using System.Collections.Generic;
using ralraRex.Request.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Xml;
using System.Data.SqlClient;
using System.Data;

namespace ralraRex.Request.Server
{
    public class REQUEST_OPERATIONAL_BL
    {
        /// <summary>
        /// Runs the command text of every load method and supplies the connection string Save
        /// opens.
        /// </summary>
        DataService_BL bl;
        SqlLoader<REQUEST_OPERATIONAL> reqOperLoader;
        SqlLoader<REQUEST_OPERATIONAL_ITEM> reqOperItemLoader;
        /// <summary>
        /// The same lot loader serves both LoadLots and LoadListLots, so both procedures must
        /// return columns matching REQUEST_OPERATIONAL_LOT.
        /// </summary>
        SqlLoader<REQUEST_OPERATIONAL_LOT> reqOperLotLoader;
        SqlLoader<REQUEST_OPERATIONAL_2_DOCUMENT_ITEM> reqOper2DocumentItem;

        // конструктор
        public REQUEST_OPERATIONAL_BL()
        {
            reqOperLoader = new SqlLoader<REQUEST_OPERATIONAL>();
            reqOperItemLoader = new SqlLoader<REQUEST_OPERATIONAL_ITEM>();
            reqOperLotLoader = new SqlLoader<REQUEST_OPERATIONAL_LOT>();
            reqOper2DocumentItem = new SqlLoader<REQUEST_OPERATIONAL_2_DOCUMENT_ITEM>();
            bl = new DataService_BL();
        }

        public List<REQUEST_OPERATIONAL> Load(Guid idRequestOperational)
        {
            // The Guid is written in quotes into the command text; only Tables[0] is mapped, so
            // any further result sets are ignored.
            DataSet ds = bl.Execute(string.Format("EXEC PL_REQUEST_OPERATIONAL '{0}'", idRequestOperational));
            return reqOperLoader.GetList(ds.Tables[0]);
        }

        public List<REQUEST_OPERATIONAL> Load(List<Guid> idRequestOperationalList)
        {
            // An empty id list still produces the bare XML root element, which is sent as is.
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode node = Utils.AddNode(xmlDoc, "XML");
            XmlNode nodeItem;

            foreach (Guid idRequestOperational in idRequestOperationalList)
            {
                nodeItem = Utils.AddNode(node, "REQUEST_OPERATIONAL");
                    Utils.AddNode(nodeItem, "ID_REQUEST_OPERATIONAL_GLOBAL", idRequestOperational);
            }

            DataSet ds = bl.Execute(string.Format("EXEC USP_REQUEST_OPERATIONAL_LOAD '{0}'", xmlDoc.InnerXml));
            return reqOperLoader.GetList(ds.Tables[0]);
        }

        public List<REQUEST_OPERATIONAL_ITEM> LoadItems(Guid idRequestOperational)
        {
            DataSet ds = bl.Execute(string.Format("EXEC PL_REQUEST_OPERATIONAL_ITEM '{0}'", idRequestOperational));
            return reqOperItemLoader.GetList(ds.Tables[0]);
        }

        public List<REQUEST_OPERATIONAL_LOT> LoadLots(Guid idRequestOperational, long idStore)
        {
            // idStore is written unquoted as a number, while the Guid stays quoted.
            DataSet ds = bl.Execute(string.Format("EXEC USP_REQUEST_OPERATIONAL_LOTS '{0}', {1}", idRequestOperational, idStore));
            return reqOperLotLoader.GetList(ds.Tables[0]);
        }

        public List<REQUEST_OPERATIONAL_LOT> LoadListLots(List<Guid> idRequestOperationalList, long idStore, Guid idDocumentGlobal)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode node = Utils.AddNode(xmlDoc, "XML");
            XmlNode nodeItem;

            foreach (Guid idRequestOperational in idRequestOperationalList)
            {
                nodeItem = Utils.AddNode(node, "REQUEST_OPERATIONAL");
                Utils.AddNode(nodeItem, "ID_REQUEST_OPERATIONAL_GLOBAL", idRequestOperational);
            }
            // Here every argument is quoted and the store comes first, then the XML, then the
            // document id, in the order the procedure's parameters are taken.
            DataSet ds = bl.Execute(string.Format("EXEC USP_REQUEST_OPERATIONAL_LIST_LOTS '{0}', '{1}', '{2}'", idStore, xmlDoc.InnerXml, idDocumentGlobal));
            return reqOperLotLoader.GetList(ds.Tables[0]);
        }

        public List<REQUEST_OPERATIONAL_2_DOCUMENT_ITEM> LoadRequestOperational2DocumentItem(Guid idDocument)
        {
            DataSet ds = bl.Execute(string.Format("EXEC USP_REQUEST_OPERATIONAL_2_DOCUMENT_ITEM_LOAD '{0}'", idDocument));
            return reqOper2DocumentItem.GetList(ds.Tables[0]);
        }

        public void Save(REQUEST_OPERATIONAL ro)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode node = Utils.AddNode(xmlDoc, "XML");
            XmlNode nodeItem = Utils.AddNode(node, "REQUEST_OPERATIONAL");
            // The request writes its own fields under the REQUEST_OPERATIONAL node, so the XML
            // holds exactly one request.
            ro.ToXml(nodeItem);

            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                SqlCommandEx command = new SqlCommandEx("USP_REQUEST_OPERATIONAL_SAVE", conn);
                // Unlike the load methods, Save passes the XML as an NText parameter instead of
                // formatting it into the text, and runs on its own connection that the using block
                // closes.
                command.Parameters.Add(new SqlParameter("@XMLPARAM", SqlDbType.NText)).Value = xmlDoc.InnerXml;
                command.CommandType = CommandType.StoredProcedure;

                conn.Open();

                command.ExecuteNonQuery();
            }
        }
    }
}
