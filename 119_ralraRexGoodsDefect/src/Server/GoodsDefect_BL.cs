/*
 * Handles goods-defect operations: saving an incoming XML packet, keeping a list of test defects,
 * and activating defect checks for a forming object. The test-defect list can be added to by
 * global id, loaded, and reduced by an XML list of items. Every method opens its own connection
 * from the shared data service, so no call depends on another having run first.
 * ActivateGoodsDefect runs in two phases. It first collects journal ids from one procedure, then
 * fills the details of each journal on a separate connection.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Server;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.GoodsDefect.Server;
using ralraRex.GoodsDefect.Client;
using System.Data;
using ralraRex.MetaData.Core;
using System.Windows.Forms;

namespace ralraRex.GoodsDefect.Server
{
    public class GoodsDefect_BL
    {
        private DataService_BL dataService = new DataService_BL();

        public GoodsDefect_BL ()
        { }

        /// <summary>
        /// The XML string is passed to the procedure unchanged; it is not parsed or checked here.
        /// </summary>
        public void SavePacket(string xmlString)
        {
            using (SqlConnection conn = new SqlConnection(dataService.ConnectionString))
            {
                 conn.Open();
                using (SqlCommandEx cmd = new SqlCommandEx("USP_GOODS_DEFECT_SAVE", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.AddParameterIn("@XML_DATA", SqlDbType.NText, xmlString);

                    cmd.ExecuteNonQuery();
                }
                    
            }
        }



        public void SaveTestDefect(Guid id_goods_defect_global)
        {
            // The Guid is formatted in its default hyphenated form inside single quotes, so the
            // procedure receives it as a string literal.
            string qry = string.Format("EXEC USP_INSERT_INTO_TEST_DEFECT_LIST '{0}'", id_goods_defect_global);
            this.dataService.Execute(qry);
        }

        #region Список Тестовых дефектов
        public List<TEST_DEFECT> LoadTestList()
        {
            // Here Execute's result is used as a DataSet, and only its first table is read.
            var ds = this.dataService.Execute("EXEC USP_LOAD_TEST_DEFECT_LIST");

            // The loader is built without a table name and is used only to map the returned rows
            // to TEST_DEFECT objects.
            SqlLoader<TEST_DEFECT> loader = new SqlLoader<TEST_DEFECT>();

            return loader.GetList(ds.Tables[0]);
        }
        #endregion

        public void ExcludeFromTextDefect(List<TEST_DEFECT> excludeList)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode xNode = xmlDoc.AddNode("XML");

            // Each item appends its XML under the one root node, so a single call sends the whole
            // list; an empty list sends only the root.
            foreach (var item in excludeList)
            {
                item.ToXml(xNode);
            }

            using (SqlConnection conn = new SqlConnection(dataService.ConnectionString))
            {
                using (SqlCommandEx cmd = new SqlCommandEx("USP_EXCLUDE_FROM_TEST_DEFECT_LIST", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.AddParameterIn("@XMLDATA", SqlDbType.NText, xmlDoc.InnerXml);
                    conn.Open();
                    cmd.ExecuteNonQuery();

                }
            }


        }


        /// <summary>
        /// Формирование журнала проверок по формируемому объекту
        /// </summary>
        public void ActivateGoodsDefect(FORMING_OBJECT obj)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode xNode = doc.AddNode("XML");
            obj.ToXml(xNode);


            var defect_journal_id_list = new List<long>();

            using (SqlConnection conn = new SqlConnection(dataService.ConnectionString))
            {
                using (SqlCommandEx cmd = new SqlCommandEx("USP_DEFECT_JOURNAL_TEMPL_SAVE", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.AddParameterIn("@XMLDATA", SqlDbType.NText, doc.InnerXml);
                    conn.Open();

                    // Every returned row's ID_DEFECT_JOURNAL is converted with Utils.GetLong and
                    // collected. The ids are gathered fully before any detail work starts.
                    var reader = cmd.SqlCommand.ExecuteReader();
                    while (reader.Read())
                    {
                        var id_defect_journal = Utils.GetLong(reader["ID_DEFECT_JOURNAL"]);
                        defect_journal_id_list.Add(id_defect_journal);
                    }
                }
            }

            // Each id gets its own connection and a call that sends both the id and the same full
            // XML. For example, if ids 5 and 7 were returned, two calls are made, each with the
            // whole forming-object XML.
            foreach (var id in defect_journal_id_list)
            {
                using (SqlConnection conn = new SqlConnection(dataService.ConnectionString))
                {
                    using (SqlCommandEx cmd = new SqlCommandEx("USP_FILL_DEFECT_JOURNAL_DETAIL_BY_CHECK", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.AddParameterIn("@ID", SqlDbType.BigInt, id);
                        cmd.AddParameterIn("@XMLDATA", SqlDbType.NText, doc.InnerXml);

                        conn.Open();
                        cmd.ExecuteNonQuery();
                    }
                }
            }


        }





    }
}
