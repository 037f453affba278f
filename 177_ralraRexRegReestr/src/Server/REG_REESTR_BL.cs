/*
 * Reads and writes REG_REESTR records and their price and component rows through SQL Server stored
 * procedures. Plain lists, load and delete go through the shared DataService_BL as formatted EXEC
 * text, and SqlLoader turns the results into objects. Goods listing, binding and saving open their
 * own SqlConnection from the same connection string and pass typed parameters. Saving is split in
 * two: PrepareSave builds and opens a command once, and Save(item, comm) can then be called
 * repeatedly with it, so a batch of records reuses one connection. The caller must dispose that
 * command and its connection.
 */
using System;
using System.Data.SqlClient;
using ralraRex.CommonEx.Base.BlUtils;
using ralraRex.MetaData.Client;
using System.Collections.Generic;
using ralraRex.MetaData.Server;
using ralraRex.RegReestr.BusinessObjects;
using System.Data;
using OLEDB = System.Data.OleDb;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.RegReestr.Server
{
    public delegate void RegReestrSaveDelegate(SqlCommand command);

    public class REG_REESTR_BL
    {
        /// <summary>
        /// Runs the EXEC text used by List, ListPrice, ListComp, Load and Delete, and supplies the
        /// connection string that the other methods open directly.
        /// </summary>
        private DataService_BL bl;
        /// <summary>
        /// Each loader turns the first table of a result set into a typed list; the loaders are
        /// created once per instance and reused by every call.
        /// </summary>
        private SqlLoader<REG_REESTR> regReestrLoader;
        private SqlLoader<REG_REESTR_PRICE> regReestrPriceLoader;
        private SqlLoader<REG_REESTR_COMP> regReestrCompLoader;

        public REG_REESTR_BL()
        {
            bl = new DataService_BL();
            regReestrLoader = new SqlLoader<REG_REESTR>();
            regReestrPriceLoader = new SqlLoader<REG_REESTR_PRICE>();
            regReestrCompLoader = new SqlLoader<REG_REESTR_COMP>();
        }

        public List<REG_REESTR> List()
        {
            DataSet ds = bl.Execute("EXEC REG_REESTR_LIST");
            return regReestrLoader.GetList(ds.Tables[0]);
        }

        public List<REG_REESTR_PRICE> ListPrice(Guid id_reg_reestr)
        {
            // The GUID is formatted into the EXEC text by BlUtils.GuidToString rather than passed
            // as a parameter.
            DataSet ds = bl.Execute(String.Format("EXEC REG_REESTR_PRICE_LIST {0}",
                BlUtils.GuidToString(id_reg_reestr)
            ));
            return regReestrPriceLoader.GetList(ds.Tables[0]);
        }

        public List<REG_REESTR_COMP> ListComp(Guid id_reg_reestr)
        {
            DataSet ds = bl.Execute(String.Format("EXEC REG_REESTR_COMP_LIST {0}",
                BlUtils.GuidToString(id_reg_reestr)
            ));
            return regReestrCompLoader.GetList(ds.Tables[0]);
        }

        public List<REG_REESTR_COMP> ListGoods()
        {
            // The cast selects the private XML overload, which sends DBNull as @XML_PARAM instead
            // of returning early as the array overload does.
            return ListGoods((XmlDocument)null);
        }

        public List<REG_REESTR_COMP> ListGoods(Int64 id_goods)
        {
            return ListGoods(new Int64[] { id_goods });
        }

        public List<REG_REESTR_COMP> ListGoods(Int64[] goods)
        {
            List<REG_REESTR_COMP> items = new List<REG_REESTR_COMP>();

            // A null or empty array returns an empty list without touching the database, so this
            // overload never sends DBNull.
            if (goods == null || goods.Length <= 0)
            {
                return items;
            }
            else
            {
                // For ids {5, 7} this adds two ID_GOODS nodes under an XML root node; duplicate
                // ids are kept as given.
                XmlDocument doc = new XmlDocument();
                XmlNode nd = doc.AddNode("XML");
                foreach (Int64 id_goods in goods)
                {
                    nd.AddNode("ID_GOODS", id_goods);
                }
                return ListGoods(doc);
            }
        }

        private List<REG_REESTR_COMP> ListGoods(XmlDocument doc)
        {
            List<REG_REESTR_COMP> items = new List<REG_REESTR_COMP>();

            using (SqlConnection cn = new SqlConnection(bl.ConnectionString))
            {
                using (SqlCommandEx comm = new SqlCommandEx("REG_REESTR_GOODS_LIST", cn))
                {
                    comm.CommandType = CommandType.StoredProcedure;
                    object obj = DBNull.Value;
                    if (doc != null)
                    {
                        obj = doc.InnerXml;
                    }
                    comm.Parameters.Add(
                        new SqlParameter("@XML_PARAM", SqlDbType.NText)
                    ).Value = obj;

                    cn.Open();
                    using (SqlDataReader reader = comm.SqlCommand.ExecuteReader())
                    {
                        // The mapping is built once from the open reader and shared by every row
                        // read below.
                        REG_REESTR_COMPMapping columnList = new REG_REESTR_COMPMapping(
                            reader
                        );

                        while (reader.Read())
                        {
                            REG_REESTR_COMP item = new REG_REESTR_COMP();
                            item.FromDataReader(reader, columnList);
                            items.Add(item);
                        }
                    }
                }
            }

            return items;
        }

        public REG_REESTR Load(Guid id_reg_reestr, bool isCopy)
        {
            DataSet ds = bl.Execute(String.Format(
                "EXEC REG_REESTR_LOAD {0}, {1}",
                BlUtils.GuidToString(id_reg_reestr),
                BlUtils.Bool2String(isCopy)
            ));
            // Indexing [0] throws ArgumentOutOfRangeException when the procedure returns no rows;
            // if there are several, only the first is returned.
            return regReestrLoader.GetList(ds.Tables[0])[0];
        }

        public void BindGoods(Guid idRegReestr, Int64 idGoods)
        {
            using (SqlConnection cn = new SqlConnection(bl.ConnectionString))
            {
                using (SqlCommandEx comm = new SqlCommandEx("REG_REESTR_COMP_BIND", cn))
                {
                    comm.CommandType = CommandType.StoredProcedure;
                    object o = DBNull.Value;
                    // An empty GUID and a zero or negative goods id are sent as DBNull, as is an
                    // empty current-user GUID.
                    if (idRegReestr != Guid.Empty) o = idRegReestr;
                    comm.Parameters.Add(
                        new SqlParameter("@ID_REG_REESTR", SqlDbType.UniqueIdentifier)
                    ).Value = o;
                    o = DBNull.Value;
                    if (idGoods > 0) o = idGoods;
                    comm.Parameters.Add(
                        new SqlParameter("@ID_GOODS", SqlDbType.BigInt)
                    ).Value = o;
                    Guid guidModifier = SecurityContextEx.USER_GUID;
                    o = DBNull.Value;
                    if (guidModifier != Guid.Empty) o = guidModifier;
                    comm.Parameters.Add(
                        new SqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier)
                    ).Value = o;
                    cn.Open();
                    comm.ExecuteNonQuery();
                }
            }
        }

        public void UnbindGoods(Guid idRegReestr, Int64 idGoods)
        {
            using (SqlConnection cn = new SqlConnection(bl.ConnectionString))
            {
                using (SqlCommandEx comm = new SqlCommandEx("REG_REESTR_COMP_UNBIND", cn))
                {
                    comm.CommandType = CommandType.StoredProcedure;
                    object o = DBNull.Value;
                    // Same parameter rules as BindGoods: empty GUIDs and non-positive ids become
                    // DBNull.
                    if (idRegReestr != Guid.Empty) o = idRegReestr;
                    comm.Parameters.Add(
                        new SqlParameter("@ID_REG_REESTR", SqlDbType.UniqueIdentifier)
                    ).Value = o;
                    o = DBNull.Value;
                    if (idGoods > 0) o = idGoods;
                    comm.Parameters.Add(
                        new SqlParameter("@ID_GOODS", SqlDbType.BigInt)
                    ).Value = o;
                    Guid guidModifier = SecurityContextEx.USER_GUID;
                    o = DBNull.Value;
                    if (guidModifier != Guid.Empty) o = guidModifier;
                    comm.Parameters.Add(
                        new SqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier)
                    ).Value = o;
                    cn.Open();
                    comm.ExecuteNonQuery();
                }
            }
        }

        //Подготовить БД для тупой серии сохранений
        //В списке параметры: @ID_REG_REESTR @XMLDATA @ID_MODIFIER
        public SqlCommand PrepareSave()
        {
            // The connection is opened here and not closed; ownership passes to the caller through
            // the returned command's Connection, which Save(REG_REESTR) disposes.
            SqlConnection sqlConnection = new SqlConnection(bl.ConnectionString);
            SqlCommandEx sqlCommand = new SqlCommandEx("REG_REESTR_SAVE", sqlConnection);
            sqlCommand.CommandType = CommandType.StoredProcedure;

            // Parameters are added without values; Save(item, comm) fills them by these exact
            // names, so renaming one here breaks it.
            sqlCommand.Parameters.Add(new SqlParameter("@ID_REG_REESTR", SqlDbType.UniqueIdentifier));
            sqlCommand.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.NText));
            sqlCommand.Parameters.Add(new SqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier));

            sqlCommand.SqlCommand.Prepare();
            sqlConnection.Open();

            return sqlCommand.SqlCommand;
        }

        public void Save(REG_REESTR item)
        {
            // Both usings release what PrepareSave created, connection included, even if the save
            // throws.
            using (SqlCommand comm = PrepareSave()) {
                using (SqlConnection cn = comm.Connection) {
                    Save(item, comm);
                }
            }
        }

        public void Save(REG_REESTR item, SqlCommand comm)
        {            
            // The whole record is serialized by item.ToXml under an XML root and sent as one NText
            // value.
            XmlDocument doc = new XmlDocument();
            XmlNode nd = doc.AddNode("XML");
            item.ToXml(nd);

            object idReg = DBNull.Value;
            // An empty ID_REG_REESTR is sent as DBNull; the modifier below is sent as is, without
            // the empty check that BindGoods applies.
            if (item.ID_REG_REESTR != Guid.Empty) idReg = item.ID_REG_REESTR;
            comm.Parameters["@ID_REG_REESTR"].Value = idReg;
            comm.Parameters["@XMLDATA"].Value = doc.InnerXml;
            comm.Parameters["@ID_MODIFIER"].Value = SecurityContextEx.USER_GUID;

            comm.ExecuteNonQuery();
        }

        public void Delete(Guid id_reg_reestr)
        {
            // Runs through bl like List, with the GUID formatted into the command text.
            bl.Execute(String.Format("EXEC REG_REESTR_DEL {0}",
                BlUtils.GuidToString(id_reg_reestr)
            ));
        }

    }
}
