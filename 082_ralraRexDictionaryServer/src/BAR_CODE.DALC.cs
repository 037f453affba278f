/*
 * Reads and writes the barcodes of goods (BAR_CODE rows). It uses a typed SqlLoader over the
 * MV_BAR_CODE view, stored procedures for the older list, import, save and two kinds of delete,
 * and Dapper queries for finding barcodes by goods ids and goods by GTIN. Both constructors first
 * create a DataService_BL and then call Init, which sets the lower-case mapper and builds the
 * loader. The loader and the Dapper queries therefore use the instance's data service. Import,
 * Save and both Delete overloads instead open their own connection from ConfigSystem's connection
 * string, whichever constructor was used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using Dapper;
using System.Linq;
using System.ComponentModel;
using ralraRex.Common;
using ralraRex.CommonEx;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core.Interfaces;
using System.Data.SqlTypes;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Server
{
    public class BAR_CODE_DALC : DALCBase
    {
        /// <summary>
        /// The {0} placeholder receives goods ids joined by commas, so ids 5 and 7 give "ID_GOODS
        /// in (5,7)". Rows with DATE_DELETED set are skipped, and the Item1..Item3 aliases keep the
        /// columns in tuple order. Callers may append a further condition after the IN list.
        /// </summary>
        private const string barcodeQuery = @"select distinct Item1 = ID_GOODS, Item2 = CODE, Item3 = BAR_CODE_TYPE from dbo.BAR_CODE where DATE_DELETED is null and ID_GOODS in ({0})";

        /// <summary>
        /// Supplies the connection string to the loader and to the Dapper queries. It must be
        /// assigned before Init runs, because the loader is built from it.
        /// </summary>
        private DataService_BL dataService;

        /// <summary>
        /// Built in Init and read from the MV_BAR_CODE view, so it stays null until a constructor
        /// has finished.
        /// </summary>
        private SqlLoader<BAR_CODE> loader;

        /// <summary>
        /// Passes the given connection string to the data service. DALCBase receives the BAR_CODE
        /// type and names.
        /// </summary>
        public BAR_CODE_DALC(string connectionString)
            : base(typeof(BAR_CODE), "BAR_CODE", "BAR_CODE")
        {
            dataService = new DataService_BL(connectionString);
            // Init must follow the assignment above, since the loader captures dataService when it
            // is created.
            Init();
        }

        /// <summary>
        /// Same set-up as the other constructor, but the DataService_BL is created without an
        /// explicit connection string.
        /// </summary>
        public BAR_CODE_DALC()
            : base(typeof(BAR_CODE), "BAR_CODE", "BAR_CODE")
        {
            dataService = new DataService_BL();
            Init();
        }

        private void Init()
        {
            this.mapper = new DALCBase.LowerMapper();
            loader = new SqlLoader<BAR_CODE>("MV_BAR_CODE", dataService);
        }

        /// <summary>
        /// Получения запросом типизированного списка IList<BAR_CODE>, содержащего штрих-коды
        /// </summary>
        /// <param name="pFilter"></param>
        /// <returns></returns>
        [Description("Получения типизированного списка IList<BAR_CODE>, содержащего штрих-коды")]
        public IList<BAR_CODE> List(string pFilter, bool pIsTrue)
        {
            // The filter text goes to the loader unchanged and is applied against MV_BAR_CODE.
            return loader.GetList(pFilter);
        }
        private const string getGoodsByGtinQuery = @"
            SELECT distinct ID_GOODS, CODE FROM BAR_CODE 
            WHERE BAR_CODE_TYPE = 'GTIN'
            AND CODE = @gtin
        ";
        [Obsolete("Используйте метод IList<BAR_CODE>List(string pFilter, bool pIsTrue)")]
        public IList List(string filter)
        {
            // Runs USP_BAR_CODE_LIST and returns an untyped list built by LoadUniversal from the
            // reader.
            using (SqlCommand cmd = (SqlCommand)DbProvider.GetCommand("USP_BAR_CODE_LIST"))
            {
                DbProvider.OpenConnection(cmd.Connection);
                try
                {
                    DalcUtils.AddParameterIn(cmd, "@filter", SqlDbType.VarChar, Interfaces.Utils.GetString(filter));
                    cmd.CommandType = CommandType.StoredProcedure;
                    SqlDataReader dr = cmd.ExecuteReader();

                    return LoadUniversal(dr);
                }
                finally
                {
                    // LoadUniversal has already read the rows before this finally block runs. The
                    // connection is closed here whether the query succeeded or threw.
                    DbProvider.CloseConnection(cmd.Connection);
                }
            }
        }

        /// <summary>
        /// Получения строки из таблицы BAR_CODE по полю ITEMID
        /// </summary>
        /// <param name="itemId">Уникальный идентификатор</param>
        /// <returns>
        /// An object of BAR_CODE.
        /// </returns>
        public BAR_CODE Load(long itemId)
        {
            return loader.LoadById(itemId);
        }

        /// <summary>
        /// Static, so no instance is needed. It sends the whole XML payload to BAR_CODE_IMPORT and
        /// returns every result set the procedure produces as tables of a new DataSet. If the
        /// procedure returns none, the DataSet has no tables.
        /// </summary>
        public static DataSet Import(string xmlData)
        {
            using (SqlConnection conn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                conn.Open();
                SqlCommandEx command = new SqlCommandEx("BAR_CODE_IMPORT", conn);
                command.AddParameterIn("@xmlData", SqlDbType.NText, xmlData);
                command.CommandType = CommandType.StoredProcedure;
                DataSet ds = new DataSet();
                SqlDataAdapter adapter = new SqlDataAdapter(command.SqlCommand);
                // The connection is already open, so Fill leaves it open. The using block closes
                // it after the DataSet is filled.
                adapter.Fill(ds);
                return ds;
            }
        }

        /// <summary>
        /// Удаляет строку из таблицы BAR_CODE по полю ITEMID
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="deleting"></param>
        public void Delete(long itemId, bool deleting)
        {
            // Calls USP_BAR_CODE_DEL with the flag sent as a bit; the procedure decides what the
            // flag changes.
            using (SqlConnection conn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                conn.Open();
                using (SqlCommandEx command = new SqlCommandEx("USP_BAR_CODE_DEL", conn))
                {
                    command.AddParameterIn("@itemId", SqlDbType.BigInt, itemId);
                    command.AddParameterIn("@deleting", SqlDbType.Bit, deleting);
                    command.CommandType = CommandType.StoredProcedure;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// This one-argument overload calls a different procedure, USP_BAR_CODE_DEL_TOTAL, rather
        /// than USP_BAR_CODE_DEL.
        /// </summary>
        public void Delete(long itemId)
        {
            using (SqlConnection conn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                conn.Open();
                using (SqlCommandEx command = new SqlCommandEx("USP_BAR_CODE_DEL_TOTAL", conn))
                {
                    command.AddParameterIn("@itemId", SqlDbType.BigInt, itemId);
                    command.CommandType = CommandType.StoredProcedure;
                    command.ExecuteNonQuery();
                }
            }
        }

        public long Save(int userId, BAR_CODE item)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode rootNode = DalcUtils.AddNode(doc, doc, "xml");
            XmlNode node = DalcUtils.AddNode(doc, rootNode, "row");
            item.ToXml(doc, node);

            using (SqlConnection conn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                conn.Open();
                SqlCommandEx command = new SqlCommandEx("USP_BAR_CODE_SAVE", conn);
                command.AddParameterIO("@itemId", SqlDbType.BigInt, 8, item.ID_BAR_CODE);
                command.AddParameterIn("@userId", SqlDbType.BigInt, userId);
                command.AddParameterIn("@xmlData", SqlDbType.NText, doc.InnerXml);
                command.CommandType = CommandType.StoredProcedure;
                command.ExecuteNonQuery();
                // The output is unboxed directly to long, so a NULL output would throw
                // InvalidCastException.
                long itemId = (long)command.Parameters["@ITEMID"].Value;
                return itemId;
            }
        }

        public List<Tuple<long, string, string>> List(List<long> goodsIds, string barcodeType)
        {
            using (SqlConnection conn = new SqlConnection(dataService.ConnectionString))
            {
                // An empty id list returns an empty result without querying, which also avoids
                // sending "in ()". A null list throws at Count.
                if (goodsIds.Count == 0)
                    return new List<Tuple<long, string, string>>();
                var goodsIdsString = string.Join(",", goodsIds);
                var query = string.Format(barcodeQuery, goodsIdsString);
                // A null, empty or whitespace type means all types. The @barcodeType parameter is
                // still passed but the query does not use it.
                if (!string.IsNullOrWhiteSpace(barcodeType))
                {
                    query += " and BAR_CODE_TYPE = @barcodeType";
                }
                // Dapper opens the closed connection for the query. The map lambda receives the
                // three columns in order and builds one tuple per row.
                var enumerable = conn.Query<long, string, string, Tuple<long, string, string>>(query, (id, code, bt) => new Tuple<long, string, string>(id, code, bt), new { barcodeType }, splitOn: "*");
                return enumerable.ToList();
            }
        }
        /// <summary>
        /// Returns every (goods id, code) pair whose GTIN barcode equals gtin, or an empty list
        /// when no goods carry that code. DISTINCT removes repeated pairs.
        /// </summary>
        public List<Tuple<long, string>> GetGoodsIdsByGtin(string gtin)
        {
            using (SqlConnection conn = new SqlConnection(dataService.ConnectionString))
            {
                var query = getGoodsByGtinQuery;
                var enumerable = conn.Query<long, string, Tuple<long, string>>(query, (idGoods, code) => new Tuple<long, string>(idGoods, code), new { gtin }, splitOn: "*");
                return enumerable.ToList();
            }
        }
    }
}
