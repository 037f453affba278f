    /*
     * Reads an exchange XML file and passes its rows to a stored procedure that the file itself
     * selects. Import waits, checks that the file exists, loads it with no XmlResolver, requires a
     * root element named XML and then calls Save. Save reads HEADER/DICTIONARY to build the
     * procedure name and copies every ROW under the matching dictionary element into a fresh XML
     * root. It then passes that text as @XML_DATA.
     */
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;
    using System.Xml;

namespace ralraRex.ARMCasher_CALROREX
{
    public class ImportXml
    {
        public void Import(string fileName)
        {
            // Every import waits three seconds before looking for the file, so even a missing file
            // is reported only after the pause.
            System.Threading.Thread.Sleep(3000);
            if (!System.IO.File.Exists(fileName))
            {
                throw new Exception(string.Format("Не найден файл для импорта '{0}'", fileName));
            }
            XmlDocument doc = new XmlDocument();
            // With no resolver, Load does not fetch external resources such as a referenced DTD.
            doc.XmlResolver = null;
            doc.Load(fileName);
            XmlNode node = doc.SelectSingleNode("XML");
            if (node == null)
            {
                throw new Exception("Не верный формат файла, не найдена нода 'XML'");
            }
            Save(node);
        }

        public void Save(XmlNode doc)
        {
            ralraRex.MetaData.Server.DataService_BL bl = new ralraRex.MetaData.Server.DataService_BL();
            XmlNode node = doc.SelectSingleNode("HEADER");
            if (node == null)
            {
                throw new Exception("Не верный формат файла, не найдена нода 'HEADER'");
            }
            string str = ralraRex.MetaData.Core.Utils.GetString(node, "DICTIONARY");
            if (string.IsNullOrEmpty(str))
            {
                throw new Exception("В файле не найдена нода 'DICTIONARY' или не заполнена");
            }
            // The procedure name comes from the DICTIONARY header value, for example
            // USP_CALROREX_X_IMPORT for X, so each dictionary needs its own procedure.
            string cmdText = "USP_CALROREX_" + str + "_IMPORT";
            using (System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection(bl.ConnectionString))
            {
                ralraRex.MetaData.Server.SqlCommandEx ex = new ralraRex.MetaData.Server.SqlCommandEx(cmdText, connection);
                ex.CommandType = CommandType.StoredProcedure;
                // Rows are searched under an element named like the dictionary; if none match, the
                // procedure still runs with an empty XML root.
                XmlNodeList list = doc.SelectNodes(str + "/ROW");
                XmlDocument document = new XmlDocument();
                XmlNode parent = ralraRex.MetaData.Core.Utils.AddNode(document, "XML", null);
                foreach (XmlNode node3 in list)
                {
                    parent.AppendChild(document.ImportNode(node3, true));
                }
                ex.Parameters.Add("@XML_DATA", System.Data.SqlDbType.NText).Value = document.InnerXml;
                System.Data.SqlClient.SqlDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter(ex.SqlCommand);
                DataSet dataSet = new DataSet();
                // Fill opens and closes the connection itself and runs the procedure; its result
                // sets are discarded, and any SQL error reaches the caller.
                adapter.Fill(dataSet);
            }
        }
    }
}
