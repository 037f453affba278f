/*
 * Reads and writes external reference system records. Reads go through a SqlLoader over
 * EXT_REF_SYSTEM, either all rows, one row by id, or the rows filtered by a subquery on the codes
 * table. Save sends the record as one XML document to a stored procedure on its own connection.
 * Delete runs a procedure by command text.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;
using ExtRefSystemExport.BusinessObjects;
using ralraRex.MetaData.Server;

namespace ExtRefSystemExport.Server
{
    public class EXT_REF_SYSTEM_BL
    {
        private DataService_BL bl;
        private SqlLoader<EXT_REF_SYSTEM> loader;

        public EXT_REF_SYSTEM_BL()
        {
            this.bl = new DataService_BL();
            this.loader = new SqlLoader<EXT_REF_SYSTEM>("EXT_REF_SYSTEM", bl);
        }

        public List<EXT_REF_SYSTEM> GetList()
        {
            return loader.GetList();
        }

        public EXT_REF_SYSTEM Load(Guid system)
        {
            return loader.LoadById(system.ToString());
        }

        public List<EXT_REF_SYSTEM> LoadWithCodes(DictType dictType)
        {
            // Returns only systems that have at least one code of the given dictionary type in
            // EXT_REF_SYSTEM_CODES; dictType is formatted by its name.
            return loader.GetList(string.Format("ID_EXT_REF_SYSTEM IN (SELECT DISTINCT ID_EXT_REF_SYSTEM FROM EXT_REF_SYSTEM_CODES WHERE DICT_TYPE='{0}')", dictType));
        }

        public void Save(EXT_REF_SYSTEM system)
        {
            // Builds <XML><SYSTEM>…</SYSTEM></XML>; the connection is opened just before the
            // procedure runs and is closed when the using block ends.
            System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
            System.Xml.XmlNode root = xml.AddNode("XML");
            System.Xml.XmlNode node = root.AddNode("SYSTEM");
            system.ToXml(node);

            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                using (SqlCommandEx cmd = new SqlCommandEx("USP_EXT_REF_SYSTEM_SAVE", conn))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.Add("@XMLDATA", SqlDbType.NText).Value = xml.InnerXml;
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public void Delete(Guid system)
        {
            bl.Execute(string.Format("EXEC USP_EXT_REF_SYSTEM_DEL '{0}'", system));
        }
    }
}
