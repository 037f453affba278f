/*
 * Reads and writes defect journal records. List, Insert and Update go through a generic SqlLoader
 * bound to the DEFECT_JOURNAL table. Load and Save call stored procedures directly, and each call
 * opens and disposes its own connection. Save serializes the item to XML and writes the id
 * returned by the procedure back onto the item. The only state is the data service and the loader,
 * both created in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.MetaData;
using System.Transactions;
using ralraRex.GoodsDefect.BusinessObjects;
using System.Xml;

namespace ralraRex.GoodsDefect.Server
{
    public class DEFECT_JOURNAL_BL : ServerComponent
    {
        private DataService_BL dataService;
        private SqlLoader<DEFECT_JOURNAL> loader;

        public DEFECT_JOURNAL_BL()
            : base()
        {
            this.dataService = new DataService_BL();
            // The loader gets the same DataService_BL instance, so loader calls and the direct
            // procedure calls use the same connection settings.
            loader = new SqlLoader<DEFECT_JOURNAL>("DEFECT_JOURNAL", dataService);
        }


        public List<DEFECT_JOURNAL> List()
        {
            var result = this.loader.GetList();

            return result;
        }

        public DEFECT_JOURNAL Load(long id, bool isCopy)
        {
            var result = new DEFECT_JOURNAL();

            using (SqlConnection conn = new SqlConnection(dataService.ConnectionString))
            {
                conn.Open();
                using (SqlCommandEx cmd = new SqlCommandEx("USP_DEFECT_JOURNAL_LOAD", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;

                    cmd.AddParameterIn("@ID_DEFECT_JOURNAL", SqlDbType.BigInt, id);
                    cmd.AddParameterIn("@IS_COPY", SqlDbType.Bit, isCopy);

                    SqlDataAdapter adapter = new SqlDataAdapter(cmd.SqlCommand);
                    DataSet ds = new DataSet();

                    adapter.Fill(ds);

                    // Rows of the first result table are mapped by the loader, and only the first
                    // mapped row is kept; any extra rows are ignored.
                    var resultColl = loader.GetList(ds.Tables[0]);

                    if (resultColl.Count > 0)
                    {
                        result = resultColl[0];
                    }
                }
            }


            return result;
        }

        public long Insert(DEFECT_JOURNAL item)
        {
            var result = this.loader.Insert(item);
            return result;
        }

        public void Update(DEFECT_JOURNAL item)
        {
            this.loader.Update(item);
        }

        public void Delete(Int64 itemId)
        {
            // itemId is a long, so formatting it puts only digits into the EXEC text.
            var qry = string.Format("EXEC USP_DEFECT_JOURNAL_DELETE {0}", itemId);
            this.dataService.Execute(qry);
        }

        public DEFECT_JOURNAL Save(DEFECT_JOURNAL item)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode xNode = xmlDoc.AddNode("XML");
            item.ToXml(xNode);

            using (SqlConnection conn = new SqlConnection(dataService.ConnectionString))
            {
                using (SqlCommandEx cmd = new SqlCommandEx("USP_DEFECT_JOURNAL_SAVE", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // The id is an input/output BigInt parameter of size 8, so the procedure can
                    // replace the value sent in with the id it stored.
                    cmd.AddParameterIO("@ID_DEFECT_JOURNAL", SqlDbType.BigInt, 8, item.ID_DEFECT_JOURNAL);
                    cmd.AddParameterIn("@XMLDATA", SqlDbType.NText, xmlDoc.InnerXml);
                    conn.Open();
                    cmd.ExecuteNonQuery();

                    // The same instance passed in is updated and returned, so the caller's object
                    // now carries the id set by the procedure.
                    item.ID_DEFECT_JOURNAL = (long)cmd.Parameters["@ID_DEFECT_JOURNAL"].Value;
                    return item;
                }
            }
        }







    }
}
