/*
 * Persists and deletes BAR_CODE rows through a DataService_BL and a SqlLoader bound to the
 * BAR_CODE table. Both constructors build the same pair and differ only in whether a connection
 * string is passed. Save turns the object into XML under an XML root node and passes it to a
 * stored procedure inside a quoted string literal.
 */
using System;
using System.Data.SqlClient;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.BusinessObjects;
using System.Collections.Generic;
using System.Xml;
using ralraRex.MetaData.Client;

namespace ralraRex.Dictionary.Server
{
    public class BAR_CODE2_BL
    {
        private DataService_BL dataService;
        private SqlLoader<BAR_CODE> loader;

        public BAR_CODE2_BL(string connectionString)
        {
            dataService = new DataService_BL(connectionString);
            loader = new SqlLoader<BAR_CODE>("BAR_CODE", dataService);
        }

        public BAR_CODE2_BL()
        {
            dataService = new DataService_BL();
            loader = new SqlLoader<BAR_CODE>("BAR_CODE", dataService);
        }


        public void Save(BAR_CODE barCode)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode nodeRoot = Utils.AddNode(xmlDoc, "XML");
            barCode.ToXml(xmlDoc, nodeRoot);
            // Single quotes are doubled so the XML can sit inside the '...' literal of the exec
            // text; an apostrophe in any value would otherwise end the literal early.
            dataService.Execute(string.Format("exec USP_BAR_CODE_SAVE '{0}'", xmlDoc.InnerXml.Replace("'", "''")));
        }

        public void Delete(long idBarCode)
        {
            loader.DeleteById(idBarCode);
        }
    }
}
