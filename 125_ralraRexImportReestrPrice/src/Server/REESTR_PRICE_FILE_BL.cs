/*
 * Sends one package of price-register items to the database. GetDocument wraps the items in an XML
 * tree of XML, DATA and one ITEM node per item, each filled by that item's ToXml. Save then passes
 * this text with the contractor id to the USP_REESTR_PRICE_IMPORT stored procedure and returns the
 * procedure's @RESULT output as the save message.
 */
using System;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;

using ralraRex.ImportReestrPrice.BusinessObjects;
using ralraRex.ImportReestrPrice.Client;

namespace ralraRex.ImportReestrPrice.Server
{
    public class REESTR_PRICE_FILE_BL
    {
        /// <summary>
        /// Сохраняет элементы реестров цен в БД
        /// </summary>
        /// <param name="items">Перечень загружаемых прайслистов</param>
        /// <param name="idContractor">Идентификатор поставщика</param>
        public String Save(List<REESTR_PRICE_ITEM> items, long idContractor)
        {
            string result = null;

            // An empty list still produces a document with no ITEM nodes, and the procedure is
            // still called.
            XmlDocument doc = GetDocument(items);

            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                SqlCommandEx cmd = new SqlCommandEx("USP_REESTR_PRICE_IMPORT", conn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.NText)).Value = doc.InnerXml;
                cmd.Parameters.Add(new SqlParameter("@ID_CONTRACTOR", SqlDbType.BigInt)).Value = idContractor;
                
                // The output is read only after ExecuteNonQuery succeeds; it holds at most 4000
                // characters and is converted with Utils.GetString.
                SqlParameter parameter = cmd.Parameters.Add(new SqlParameter("@RESULT", SqlDbType.VarChar, 4000));
                parameter.Direction = ParameterDirection.Output;

                try
                {
                    conn.Open();

                    cmd.ExecuteNonQuery();

                    result = Utils.GetString(parameter.Value);
                }
                catch (SqlException ex)
                {
                    // Only SqlException is caught here and it is thrown on to the caller; for any
                    // exception the using block still disposes the connection.
                    conn.Close();
                    throw ex;
                }
            }

            return result;
        }

        private XmlDocument GetDocument(List<REESTR_PRICE_ITEM> items)
        {
            XmlDocument doc = new XmlDocument();

            XmlNode xmlNode = Utils.AddNode(doc, "XML", "");
            XmlNode dataNode = Utils.AddNode(xmlNode, "DATA", "");

            foreach (REESTR_PRICE_ITEM item in items )
            {
                XmlNode itemNode = Utils.AddNode(dataNode, "ITEM", "");
                item.ToXml(itemNode);
            }

            return doc;
        }

        /// <summary>
        /// Supplies the connection string for each Save call, which opens and disposes its own
        /// connection.
        /// </summary>
        public DataService_BL bl = new DataService_BL();
    }
}
