/*
 * Reads and writes EXT_REF_SYSTEM_BINDS records. Reads go through a SqlLoader over that table,
 * either filtered by DICT_TYPE or loaded by id. Save wraps the record in an XML document and
 * passes it whole to a stored procedure on its own connection. Removing codes, deleting and
 * counting run stored procedures by command text through DataService_BL. Each call stands alone,
 * with no shared transaction.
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
    public class EXT_REF_SYSTEM_BINDS_BL
    {
        private DataService_BL bl;
        private SqlLoader<EXT_REF_SYSTEM_BINDS> loader;

        public EXT_REF_SYSTEM_BINDS_BL()
        {
            this.bl = new DataService_BL();
            this.loader = new SqlLoader<EXT_REF_SYSTEM_BINDS>("EXT_REF_SYSTEM_BINDS", bl);
        }

        public List<EXT_REF_SYSTEM_BINDS> GetList(DictType dictType)
        {
            // Filters on the enum name, so DictType.STORE matches rows whose DICT_TYPE is 'STORE'.
            return loader.GetList(string.Format("DICT_TYPE = '{0}'", dictType.ToString()));
        }

        public void RemoveCodes(Guid bind)
        {
            // The bind id is the procedure's one quoted argument; without EXEC, SQL Server accepts
            // the call only as the first statement of the batch.
            bl.Execute(string.Format("USP_EXT_REF_SYSTEM_BINDS_REMOVE_BINDS '{0}'", bind));
        }

        public EXT_REF_SYSTEM_BINDS Load(Guid binds)
        {
            return loader.LoadById(binds.ToString());
        }

        public void Save(EXT_REF_SYSTEM_BINDS item)
        {
            // Builds <XML><BIND>…</BIND></XML> with the item's fields written by ToXml; the
            // procedure receives the whole document as NText.
            System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
            System.Xml.XmlNode root = xml.AddNode("XML");
            System.Xml.XmlNode node = root.AddNode("BIND");
            item.ToXml(node);

            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                using (SqlCommandEx cmd = new SqlCommandEx("USP_EXT_REF_SYSTEM_BINDS_SAVE", conn))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.Add("@XMLDATA", SqlDbType.NText).Value = xml.InnerXml;
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public void Delete(Guid bind)
        {
            bl.Execute(string.Format("EXEC USP_EXT_REF_SYSTEM_BINDS_DEL '{0}'", bind));
        }

        public COUNTS GetCounts(Guid binds)
        {
            System.Data.DataSet tdb = this.bl.Execute(string.Format("EXEC USP_EXT_REF_SYSTEM_BINDS_GET_COUNTS '{0}'", binds));
            SqlLoader<COUNTS> loader = new SqlLoader<COUNTS>();
            // Returns the first row of the first result set, or null when there is no table or the
            // table has no rows.
            if (tdb.Tables.Count > 0)
            {
                List<COUNTS> lstUnloaded = loader.GetList(tdb.Tables[0]);
                if (lstUnloaded.Count > 0)
                    return lstUnloaded[0];
            }
            return null;
        }
    
    }
}
