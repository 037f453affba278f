/*
 * Ties goods to goods groups through stored procedures. The two batch methods, Delete and the
 * first Save, turn the ID_GOODS column of the selected rows into an XML document with one ROW
 * element per row. They send it as a single NText parameter, so one procedure call covers the
 * whole selection. The second Save passes one goods id and a groups string unchanged. Each method
 * opens and disposes its own connection, and they share only dataService, which supplies the
 * connection string.
 */
using System.Collections.Generic;
using System.Data;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using System.Data.SqlClient;
using System.Xml;
using DictionaryBO = ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Server
{

    /// <summary>
    /// Бизнес-логика таблицы: "Связь между номенклатурой и группами ТМЦ"
    /// </summary>
    public class GOODS_2_GROUP_BL : ServerComponent
    {
        #region Fields

        /// <summary>
        /// Supplies the connection string for every method in this class.
        /// </summary>
        private DataService_BL dataService;

        /// <summary>
        /// Typed loader for GOODS_2_GROUP rows, built over the same data service.
        /// </summary>
        private SqlLoader<DictionaryBO.GOODS_2_GROUP> loader;
        #endregion

        #region Public constructors

        public GOODS_2_GROUP_BL()
        {
            this.dataService = new DataService_BL();
            loader = new SqlLoader<DictionaryBO.GOODS_2_GROUP>(this.dataService);
            
        }
        #endregion

        /// <summary>
        /// Builds a root XML node with a ROW child holding ID_GOODS for each selected row, so rows
        /// with ID_GOODS 5 and 7 give two ROW elements. An empty list still sends the bare root
        /// node.
        /// </summary>
        public void Delete(List<DataRow> selectRows, long id_goods_group)
        {
            XmlDocument xml_document = new XmlDocument();
            XmlNode xml = xml_document.AddNode("XML", null);
            XmlNode xml_row;
            foreach (DataRow row in selectRows)
            {
                xml_row = xml.AddNode("ROW", null);
                xml_row.AddNode("ID_GOODS", row["ID_GOODS"].GetLong());
            }
            // The XML is complete before the connection opens, and the using blocks dispose the
            // command and connection even if the procedure throws.
            using (SqlConnection conn = new SqlConnection(this.dataService.ConnectionString))
            {
                conn.Open();
                using (SqlCommandEx cmd = new SqlCommandEx("USP_GOODS_2_GROUP_DELETE", conn))
                {
                    cmd.AddParameterIn("@ID_PARENT_GROUP", SqlDbType.BigInt, id_goods_group);
                    cmd.AddParameterIn("@XML_DATA", SqlDbType.NText, xml_document.InnerXml);
                    // @START is always passed as 1 by this method.
                    cmd.AddParameterIn("@START", SqlDbType.Bit, 1);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Uses the same ROW/ID_GOODS XML as Delete and passes both the target group and the source
        /// group to the procedure.
        /// </summary>
        public void Save(List<DataRow> selectRows, long id_goods_group_new, long id_goods_group_old)
        {
            XmlDocument xml_document = new XmlDocument();
            XmlNode xml = xml_document.AddNode("XML", null);
            XmlNode xml_row;
            foreach (DataRow row in selectRows)
            {
                xml_row = xml.AddNode("ROW", null);
                xml_row.AddNode("ID_GOODS", row["ID_GOODS"].GetLong());
            }
            using (SqlConnection conn = new SqlConnection(this.dataService.ConnectionString))
            {
                conn.Open();
                using (SqlCommandEx cmd = new SqlCommandEx("USP_GOODS_2_GROUP_SAVE", conn))
                {
                    cmd.AddParameterIn("@ID_GOODS_GROUP_NEW", SqlDbType.BigInt, id_goods_group_new);
                    cmd.AddParameterIn("@ID_GOODS_GROUP_OLD", SqlDbType.BigInt, id_goods_group_old);
                    cmd.AddParameterIn("@XML_DATA", SqlDbType.NText, xml_document.InnerXml);
                    cmd.AddParameterIn("@START", SqlDbType.Bit, 1);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.ExecuteNonQuery();
                }
            }

        }



        /// <summary>
        /// goodsGroups is passed as VarChar exactly as given, with no parsing or checking here.
        /// </summary>
        public void Save(long idGoods, string goodsGroups)
        {
            using (SqlConnection conn = new SqlConnection(this.dataService.ConnectionString))
            {
                conn.Open();
                using (SqlCommandEx cmd = new SqlCommandEx("USP_GOODS_2_GROUP_SAVE_ADD", conn))
                {
                    cmd.AddParameterIn("@ID_GOODS", SqlDbType.BigInt, idGoods);
                    cmd.AddParameterIn("@GOODS_GROUPS", SqlDbType.VarChar, goodsGroups);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.ExecuteNonQuery();
                }
            }
        }


    }
}
