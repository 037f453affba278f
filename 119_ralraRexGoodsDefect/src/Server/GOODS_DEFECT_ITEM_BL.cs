/*
 * Loads and saves acts' line items through two stored procedures, using the connection string from
 * the DataService_BL created in the constructor. Load calls USP_GOODS_DEFECT_ITEM_LOAD_BY_ID with
 * the id and a copy flag, fills a DataSet, and maps its first table through the SqlLoader. It
 * returns the first mapped row, or a freshly constructed empty item when no row comes back. Save
 * lets the item write itself under an "XML" root node, then passes the resulting XML text as a
 * single NText parameter to USP_GOODS_DEFECT_ITEM_SAVE. Each call opens and disposes its own
 * connection, so the methods can be called in any order.
 */
namespace ralraRex.GoodsDefect.Server
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using ralraRex.GoodsDefect.BusinessObjects;
    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Server;
    using System.Xml;

    /// <summary>
    /// Класс для работы с позициями акта СП
    /// </summary>
    public class GOODS_DEFECT_ITEM_BL : ServerComponent
    {
        /// <summary>
        /// Supplies the connection string for both methods and is also handed to the loader.
        /// </summary>
        private DataService_BL ds;
        private SqlLoader<GOODS_DEFECT_JOURNAL_ITEM> loader;

        public GOODS_DEFECT_ITEM_BL()
        {
            ds = new DataService_BL();
            this.loader = new SqlLoader<GOODS_DEFECT_JOURNAL_ITEM>("GOODS_DEFECT_JOURNAL_ITEM", ds);
        }
        /// <summary>
        /// Загрузка объекта по id или копирование 
        /// </summary>
        /// <param name="id_global"></param>
        /// <param name="isCopy">Если true - делается копия объекта</param>
        /// <returns></returns>
        public GOODS_DEFECT_JOURNAL_ITEM Load(Guid id_global, bool isCopy)
        {
            GOODS_DEFECT_JOURNAL_ITEM item = new GOODS_DEFECT_JOURNAL_ITEM();
            using (SqlConnection cn = new SqlConnection(ds.ConnectionString))
            {
                cn.Open();
                using (SqlCommandEx cmd = new SqlCommandEx("USP_GOODS_DEFECT_ITEM_LOAD_BY_ID", cn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // An empty Guid is sent as SQL NULL rather than as the all-zero identifier.
                    object val = DBNull.Value;
                    if (id_global != Guid.Empty)
                        val = id_global;
                    cmd.AddParameterIn("@ID_GLOBAL", SqlDbType.UniqueIdentifier, val);
                    cmd.AddParameterIn("@IS_COPY", SqlDbType.Bit, isCopy);
                    SqlDataAdapter da = new SqlDataAdapter(cmd.SqlCommand);
                    DataSet dataSet = new DataSet();
                    da.Fill(dataSet);
                    List<GOODS_DEFECT_JOURNAL_ITEM> res = loader.GetList(dataSet.Tables[0]);
                    // Only the first row is used; with zero rows the item from the start of the
                    // method is returned, so the result is never null.
                    if (res.Count > 0)
                        item = res[0];
                    
                }
            }
            return item;

        }
        /// <summary>
        /// Сохранение позиции
        /// </summary>
        /// <param name="item"></param>
        public void Save(GOODS_DEFECT_JOURNAL_ITEM item)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = Utils.AddNode(doc, "XML");
            // The item appends its own fields as children of the XML root, so doc.InnerXml holds
            // the whole item.
            item.ToXml(root);
            using (SqlConnection cn = new SqlConnection(ds.ConnectionString))
            {
                using (SqlCommandEx cmd = new SqlCommandEx("USP_GOODS_DEFECT_ITEM_SAVE", cn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.AddParameterIn("@XMLDATA", SqlDbType.NText, doc.InnerXml);
                    // The connection is opened only after the command is fully built and is closed
                    // by the using blocks right after execution.
                    cn.Open();
                    cmd.ExecuteNonQuery();
                }
            }

        }
    }
}
