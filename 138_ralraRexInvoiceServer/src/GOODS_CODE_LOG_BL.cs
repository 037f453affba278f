/*
 * Reads and writes goods code log rows through Dapper and stored procedures. Load first turns the
 * goods ids into an XML document with GetDocument, then passes that document's inner XML to the
 * query procedure.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml;
using Dapper;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using GOODS_CODE_LOG = ralraRex.Replication.Domain.GOODS_CODE_LOG;

namespace ralraRex.Invoice.Server
{
    public class GOODS_CODE_LOG_BL
    {
        readonly DataService_BL bl = new DataService_BL();

        public List<GOODS_CODE_LOG> Load(IEnumerable<long> idGoodsList)
        {
            var xmlDocument = GetDocument(idGoodsList);

            List<GOODS_CODE_LOG> list;
            // Each call opens its own connection from the shared DataService_BL connection string
            // and disposes it afterwards, so the list is fully built before the connection closes.
            using (var cn = new SqlConnection(bl.ConnectionString))
            {
                list = (from goodsCodeLog in cn.Query<GOODS_CODE_LOG>("dbo.GET_GOODS_CODE_LOG",
                                                                      new {xml = xmlDocument.InnerXml},
                                                                      commandType: CommandType.StoredProcedure)
                        select goodsCodeLog).ToList<GOODS_CODE_LOG>();
            }

            return list;
        }

        public void Insert(string xml)
        {
            using (var cn = new SqlConnection(bl.ConnectionString))
            {
                cn.Execute("dbo.INSERT_GOODS_CODE_LOG", new {xml = xml}, commandType: CommandType.StoredProcedure);
            }
        }

        /// <summary>
        /// Nodes are added through Utils.AddNode, one ITEM per id; an empty id list yields a
        /// document with only the XML root, which Load still sends.
        /// </summary>
        public XmlDocument GetDocument(IEnumerable<long> idGoodsList)
        {
            var document = new XmlDocument();
            var itemsNode = Utils.AddNode(document, "XML");

            foreach (var ID_GOODS in idGoodsList)
            {
                var goodsNode = Utils.AddNode(itemsNode, "ITEM");
                Utils.AddNode(goodsNode, "ID_GOODS", ID_GOODS);
            }
            return document;
        }   
    }
}
