/*
 * Loads goods rows from stored procedures, groups them by their GUID_ES and ID_GOODS_GLOBAL keys,
 * and sends goods and binds back to procedures that confirm, reject or collapse them. Two static
 * helpers show result forms. A lazily created DataService_BL supplies the connection string and
 * runs ad hoc EXEC text, while a lazily created SqlLoaderEx maps result tables to
 * ES_COLLAPSE_GOODS_NEW objects. Each read opens its own connection and returns an empty list when
 * no rows arrive. The collapse procedures run through SqlAsyncRunner with a very long timeout.
 * GetDataForCollapse reads three result sets in order, using the first to index rows so the later
 * two can attach to them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.UnifiedReferenceBook.BusinessObjects;
using ralraRex.UnifiedReferenceBook.Forms;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx.Controls;

namespace ralraRex.UnifiedReferenceBook.BusinessLogics
{
    public class COLLAPSE_BL
    {
        #region Поля

        /// <summary>
        /// Set by the string constructor; otherwise DataService creates it on first access with
        /// DataService_BL's parameterless constructor.
        /// </summary>
        private DataService_BL _dataService = null;

        private static COLLAPSE_BL _collapseBl = null;

        /// <summary>
        /// Created on first use and shared by every method that turns a DataTable into a list.
        /// </summary>
        private SqlLoaderEx<ES_COLLAPSE_GOODS_NEW> _loaderCollapse = null;

        #endregion

        #region Конструктор

        public COLLAPSE_BL()
        {
        }

        /// <summary>
        /// Ties every query of this instance to the given connection string with the General
        /// provider.
        /// </summary>
        public COLLAPSE_BL(string connectionString)
            : this()
        {
            _dataService = new DataService_BL(connectionString, EDbProvider.General);
        }

        #endregion

        #region Доступ к данным

        private DataService_BL DataService
        {
            get { return _dataService ?? (_dataService = new DataService_BL()); }
        }

        private SqlLoaderEx<ES_COLLAPSE_GOODS_NEW> LoaderCollapse
        {
            get { return _loaderCollapse ?? (_loaderCollapse = new SqlLoaderEx<ES_COLLAPSE_GOODS_NEW>()); }
        }

        public List<ES_COLLAPSE_GOODS_NEW> GetGoods(String filter)
        {
            bool b;
            return GetGoods(filter, true, out b);
        }

        /// <summary>
        /// Returns only rows that report IsRoot after the fold below, which places each row sharing
        /// both keys with the row before it under the first such row. existsOneToMany becomes true
        /// once any root holds children.
        /// </summary>
        public List<ES_COLLAPSE_GOODS_NEW> GetGoods(String filter, bool all, out bool existsOneToMany)
        {
            existsOneToMany = false; // Есть отношения ОДИН К МНОГИМ
            using (var connection = new SqlConnection(DataService.ConnectionString))
            {
                using (var command = new SqlCommandEx("USP_ES_GOODS_FOR_COLLAPSE", connection))
                {
                    // A null, empty or whitespace-only filter is sent as NULL rather than as text.
                    if ((filter != null) && (filter.Trim() != ""))
                    {
                        command.AddParameterIn("@FILTER", SqlDbType.NVarChar, filter);
                    }
                    else
                    {
                        command.AddParameterIn("@FILTER", SqlDbType.VarChar, DBNull.Value);
                    }

                    command.AddParameterIn("@ALL", SqlDbType.Bit, all ? 1 : 0);
                    command.SqlCommand.CommandType = CommandType.StoredProcedure;
                    var adapter = new SqlDataAdapter(command.SqlCommand);
                    var dataSet = new DataSet();
                    connection.Open();
                    adapter.Fill(dataSet);
                    // With no table or no rows, the sort and the grouping are skipped.
                    if ((dataSet.Tables.Count < 1) || (dataSet.Tables[0].Rows.Count < 1))
                    {
                        return new List<ES_COLLAPSE_GOODS_NEW>();
                    }

                    var goods = LoaderCollapse.GetList(dataSet.Tables[0]);
                    // The loop below compares each row only with the current root, so rows with
                    // equal key pairs must be adjacent after this sort to end up in one group.
                    goods.Sort();
                    // Получаем список корневых товаров
                    var root = new ES_COLLAPSE_GOODS_NEW();
                    // Seed with both keys empty, so the first row normally starts a group.
                    // Example: sorted rows A(g1,e1), B(g1,e1), C(g2,e1) give root A with child B,
                    // then root C.
                    root.GUID_ES = root.ID_GOODS_GLOBAL = Guid.Empty;
                    foreach (var item in goods)
                    {
                        if ((item.GUID_ES != root.GUID_ES) || (item.ID_GOODS_GLOBAL != root.ID_GOODS_GLOBAL))
                        {
                            root = item;
                        }
                        else
                        {
                            root.AddItem(item);
                            // Checked after the add, so the flag depends on what AddItem actually
                            // stored in Items.
                            if (root.Items.Count > 0)
                            {
                                existsOneToMany = true;
                            }
                        }
                    }

                    return goods.FindAll(delegate(ES_COLLAPSE_GOODS_NEW a) { return a.IsRoot; });
                }
            }
        }

        /// <summary>
        /// Runs the bind procedure for one goods id; a null result or an empty first table gives an
        /// empty list.
        /// </summary>
        public List<ES_COLLAPSE_GOODS_NEW> GetBind(Guid goodsId)
        {
            var srcTable = DataService.Execute(String.Format("EXEC USP_ES_BIND_FOR_COLLAPSE '{0}'", goodsId));
            if ((srcTable == null) || (srcTable.Tables.Count < 1) || (srcTable.Tables[0].Rows.Count < 1))
            {
                return new List<ES_COLLAPSE_GOODS_NEW>();
            }

            return LoaderCollapse.GetList(srcTable.Tables[0]);
        }

        /// <summary>
        /// Same shape as GetBind, but against the ES procedure.
        /// </summary>
        public List<ES_COLLAPSE_GOODS_NEW> GetEs(Guid goodsId)
        {
            var srcTable = DataService.Execute(String.Format("EXEC USP_ES_ES_FOR_COLLAPSE '{0}'", goodsId));
            if ((srcTable == null) || (srcTable.Tables.Count < 1) || (srcTable.Tables[0].Rows.Count < 1))
            {
                return new List<ES_COLLAPSE_GOODS_NEW>();
            }

            return LoaderCollapse.GetList(srcTable.Tables[0]);
        }

        /// <summary>
        /// Fills the goods item by its ID_GOODS_GLOBAL and the ES item by its GUID_ES, using the
        /// same attribute procedure for both.
        /// </summary>
        public void GetAttributes(ES_COLLAPSE_GOODS_NEW itemGoods, ES_COLLAPSE_GOODS_NEW itemEs)
        {
            GetAttributes(itemGoods.ID_GOODS_GLOBAL, itemGoods);
            GetAttributes(itemEs.GUID_ES, itemEs);
        }

        /// <summary>
        /// The procedure may return up to four tables. The first-column values of each non-empty
        /// table are joined, one per line, into BARCODE, ATX, GOODS_GROUP and DESCRIBE in that
        /// order. Example: rows "a" and "b" in table 0 give BARCODE "a" and "b" each followed by a
        /// line break. A missing or empty table leaves its property unchanged.
        /// </summary>
        private void GetAttributes(Guid itemId, ES_COLLAPSE_GOODS_NEW item)
        {
            var ds = DataService.Execute(String.Format("EXEC USP_ES_GOODS_GET_ATTRIBUTES '{0}'", itemId));
            if (ds == null)
            {
                return;
            }

            var s = new StringBuilder();
            if ((ds.Tables.Count > 0) && (ds.Tables[0].Rows.Count > 0))
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    s.AppendLine(Utils.GetString(row, 0));
                }

                item.BARCODE = s.ToString();
                // Clears the shared builder so the next table starts from an empty string.
                s.Length = 0;
            }

            if ((ds.Tables.Count > 1) && (ds.Tables[1].Rows.Count > 0))
            {
                foreach (DataRow row in ds.Tables[1].Rows)
                {
                    s.AppendLine(Utils.GetString(row, 0));
                }

                item.ATX = s.ToString();
                s.Length = 0;
            }

            if ((ds.Tables.Count > 2) && (ds.Tables[2].Rows.Count > 0))
            {
                foreach (DataRow row in ds.Tables[2].Rows)
                {
                    s.AppendLine(Utils.GetString(row, 0));
                }

                item.GOODS_GROUP = s.ToString();
                s.Length = 0;
            }

            if ((ds.Tables.Count > 3) && (ds.Tables[3].Rows.Count > 0))
            {
                foreach (DataRow row in ds.Tables[3].Rows)
                {
                    s.AppendLine(Utils.GetString(row, 0));
                }

                item.DESCRIBE = s.ToString();
                s.Length = 0;
            }
        }

        public void CollapseGoods(ES_COLLAPSE_GOODS_NEW item)
        {
            CollapseGoods(new[] { item });
        }

        /// <summary>
        /// Each item writes itself into its own ROW node under one XML root, and the whole document
        /// goes to USP_ES_COLLAPSE_GOODS as a single NText parameter. An empty sequence still sends
        /// the root node, with no ROW children.
        /// </summary>
        public void CollapseGoods(IEnumerable<ES_COLLAPSE_GOODS_NEW> items)
        {
            var data = new XmlDocument();
            var xItems = Utils.AddNode(data, "XML", null);
            foreach (var item in items)
            {
                item.ToXml(Utils.AddNode(xItems, "ROW", null));
            }

            // The connection is passed on only through the command. Running the procedure is left
            // to SqlAsyncRunner, which is disposed once Run returns.
            var connection = new SqlConnection(DataService.ConnectionString);
            var command = new SqlCommandEx("USP_ES_COLLAPSE_GOODS", connection);
            command.AddParameterIn("@XML_DATA", SqlDbType.NText, data.InnerXml);
            command.SqlCommand.CommandType = CommandType.StoredProcedure;
            // CommandTimeout is in seconds: 216000 s is 60 hours.
            command.SqlCommand.CommandTimeout = 216000;
            using (var sqlAsyncRunner = new SqlAsyncRunner(command.SqlCommand))
            {
                sqlAsyncRunner.Run();
            }
        }

        /// <summary>
        /// Same runner pattern as CollapseGoods, but for a procedure that takes no parameters.
        /// </summary>
        public void CollapseGoodsPrepare()
        {
            var conn = new SqlConnection(DataService.ConnectionString);
            var cmd = new SqlCommandEx("USP_ES_COLLAPSE_GOODS_PREPARE", conn);
            cmd.SqlCommand.CommandType = CommandType.StoredProcedure;
            cmd.SqlCommand.CommandTimeout = 216000;
            using (var sqlAsyncRunner = new SqlAsyncRunner(cmd.SqlCommand))
            {
                sqlAsyncRunner.Run();
            }
        }

        /// <summary>
        /// Parameterless procedure, run the same way with the same timeout.
        /// </summary>
        public void CollapseGoodsAuto()
        {
            var conn = new SqlConnection(DataService.ConnectionString);
            var cmd = new SqlCommandEx("USP_ES_COLLAPSE_GOODS_AUTO", conn);
            cmd.SqlCommand.CommandType = CommandType.StoredProcedure;
            cmd.SqlCommand.CommandTimeout = 216000;
            using (var sqlAsyncRunner = new SqlAsyncRunner(cmd.SqlCommand))
            {
                sqlAsyncRunner.Run();
            }
        }

        /// <summary>
        /// Parameterless procedure, run the same way with the same timeout.
        /// </summary>
        public void AutoCreateGoodsFromEsLgota()
        {
            var conn = new SqlConnection(DataService.ConnectionString);
            var cmd = new SqlCommandEx("USP_ES_AUTO_CREATE_GOODS_FROM_ES_LGOTA", conn);
            cmd.SqlCommand.CommandType = CommandType.StoredProcedure;
            cmd.SqlCommand.CommandTimeout = 216000;

            using (var sqlAsyncRunner = new SqlAsyncRunner(cmd.SqlCommand))
            {
                sqlAsyncRunner.Run();
            }
        }

        public List<ES_COLLAPSE_GOODS_NEW> GetTodayGoods()
        {
            return GetGoods(String.Format(" AND ((ES_ES_2_GOODS.UPDATED BETWEEN '{0}' AND '{1}') OR (ES_EF2.UPDATED BETWEEN '{0}' AND '{1}'))", DateTime.Now.ToString("yyyy-MM-ddT00:00:00.000"), DateTime.Now.ToString("yyyy-MM-ddT23:59:59.997")));
        }

        /// <summary>
        /// A null item is ignored; otherwise both keys of the pair are sent to the confirm
        /// procedure.
        /// </summary>
        public void ConfirmBind(ES_COLLAPSE_GOODS_NEW item)
        {
            if (item != null)
            {
                DataService.Execute(String.Format("EXEC USP_ES_BIND_CONFIRM '{0}', '{1}'", item.ID_GOODS_GLOBAL, item.GUID_ES));
            }
        }

        /// <summary>
        /// Without an item or a non-blank comment, nothing is sent, so marking a bind as bad always
        /// carries a reason.
        /// </summary>
        public void BadBind(ES_COLLAPSE_GOODS_NEW item, String comment)
        {
            if ((item == null) || (comment == null) || (comment.Trim() == ""))
            {
                return;
            }

            using (var connection = new SqlConnection(DataService.ConnectionString))
            {
                using (var command = new SqlCommandEx("USP_ES_BIND_BAD", connection))
                {
                    command.AddParameterIn("@ID_GOODS_GLOBAL", SqlDbType.UniqueIdentifier, item.ID_GOODS_GLOBAL);
                    command.AddParameterIn("@GUID_ES", SqlDbType.UniqueIdentifier, item.GUID_ES);
                    command.AddParameterIn("@COMMENT", SqlDbType.VarChar, comment);
                    command.SqlCommand.CommandType = CommandType.StoredProcedure;
                    connection.Open();
                    command.SqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Blank or null text shows nothing; the title is passed as given.
        /// </summary>
        public static void ShowScrollableMessage(String text, String title)
        {
            if ((text != null) && (text.Trim() != ""))
            {
                InfoScrollableForm.Show(title, text);
            }
        }

        /// <summary>
        /// The form is shown first and decides for itself, through ShowIfExists, whether the given
        /// goods need showing. The text message follows.
        /// </summary>
        public static void ShowResults(String text, String title, Guid[] includeGoods)
        {
            EsGoodsNotCollapseForm.ShowIfExists(includeGoods);
            ShowScrollableMessage(text, title);
        }

        #region Процедуры для выполнения схлопывания в несколько потоков

        /// <summary>
        /// Streams three result sets. Set 0 gives the returned rows, indexed by GUID_ES. Set 1 adds
        /// rows to their Binds, and set 2 adds rows to their Unifies.
        /// </summary>
        public List<ES_COLLAPSE_GOODS_NEW> GetDataForCollapse(DateTime dateFrom, DateTime dateTo, int changeAttributes, int? top, bool onlyActive, string xml)
        {
            var SQL_MIN_DATE = new DateTime(1900, 1, 1);
            var SQL_MAX_DATE = new DateTime(2100, 1, 1);

            // Values at or outside the exclusive range fall back to its bounds. Example:
            // default(DateTime) passed as dateTo becomes the upper bound, which leaves the range
            // open-ended.
            dateFrom = ((dateFrom > SQL_MIN_DATE) && (dateFrom < SQL_MAX_DATE)) ? dateFrom : SQL_MIN_DATE;
            dateTo = ((dateTo > SQL_MIN_DATE) && (dateTo < SQL_MAX_DATE)) ? dateTo : SQL_MAX_DATE;

            using (var connection = new SqlConnection(DataService.ConnectionString))
            {
                using (var command = new SqlCommandEx("USP_ES_GOODS_FOR_COLLAPSE2", connection))
                {
                    command.AddParameterIn("@DATE_FROM", SqlDbType.DateTime, dateFrom);
                    command.AddParameterIn("@DATE_TO", SqlDbType.DateTime, dateTo);
                    command.AddParameterIn("@CHANGE_ATTRIBUTES", SqlDbType.Int, changeAttributes);

                    // A null top is sent as NULL instead of a number.
                    object topResult = DBNull.Value;
                    if (top.HasValue)
                        topResult = top;

                    command.AddParameterIn("@TOP", SqlDbType.Int, topResult);
                    command.AddParameterIn("@ONLY_ACTIVE", SqlDbType.Bit, onlyActive ? 1 : 0);
                    command.AddParameterIn("@XML", SqlDbType.NText, xml);

                    command.SqlCommand.CommandType = CommandType.StoredProcedure;
                    connection.Open();
                    // resIndex counts finished result sets. dicFields maps column names to
                    // ordinals and is rebuilt for each set, because each set can have different
                    // columns.
                    int resIndex = 0;
                    Dictionary<string, int> dicFields = null;

                    var result = new List<ES_COLLAPSE_GOODS_NEW>();
                    var dicGoods = new Dictionary<Guid, List<ES_COLLAPSE_GOODS_NEW>>();
                    using (var reader = command.SqlCommand.ExecuteReader())
                    {
                        while (true)
                        {
                            if (reader.Read())
                            {
                                if (dicFields == null)
                                {
                                    dicFields = new Dictionary<string, int>();
                                    for (int i = 0; i < reader.FieldCount; i++)
                                    {
                                        var fieldName = reader.GetName(i);
                                        // When a column name repeats, the first ordinal is kept.
                                        if (!dicFields.ContainsKey(fieldName))
                                            dicFields.Add(fieldName, i);
                                    }
                                }

                                var item = new ES_COLLAPSE_GOODS_NEW();
                                item.FromReader(reader, dicFields);
                                // Every row of the first set is returned, and rows sharing a
                                // GUID_ES are listed together for the later sets.
                                if (resIndex == 0)
                                {
                                    result.Add(item);
                                    if (!dicGoods.ContainsKey(item.GUID_ES))
                                        dicGoods.Add(item.GUID_ES, new List<ES_COLLAPSE_GOODS_NEW>());
                                    
                                    dicGoods[item.GUID_ES].Add(item);
                                }
                                else if (resIndex == 1)
                                {
                                    // Rows whose GUID_ES never appeared in the first set are
                                    // dropped.
                                    if (!dicGoods.ContainsKey(item.GUID_ES))
                                        continue;
                                    
                                    foreach (var roder in dicGoods[item.GUID_ES])
                                    {
                                        // A row never binds to itself. Example: first-set rows
                                        // (e1,g1) and (e1,g2) with a bind row (e1,g2) put it only
                                        // into g1's Binds.
                                        if (item.ID_GOODS_GLOBAL != roder.ID_GOODS_GLOBAL)
                                            roder.Binds.Add(item);
                                    }
                                }
                                else if (resIndex == 2)
                                {
                                    if (!dicGoods.ContainsKey(item.GUID_ES))
                                        continue;
                                    
                                    foreach (var roder in dicGoods[item.GUID_ES])
                                    {
                                        // One instance is copied into several Unifies lists, and
                                        // its STATE is overwritten on each pass. It therefore ends
                                        // with the STATE of the last first-set row for that
                                        // GUID_ES.
                                        item.STATE = roder.STATE;
                                        if (item.ID_GOODS_GLOBAL != roder.ID_GOODS_GLOBAL)
                                            roder.Unifies.Add(item);
                                    }
                                }
                            }
                            else
                            {
                                // An exhausted set moves the reader to the next one. When no sets
                                // remain, the loop ends and the accumulated result is returned.
                                if (!reader.NextResult())
                                    break;
                                if (dicFields != null)
                                    dicFields.Clear();
                                dicFields = null;
                                resIndex++;
                            }
                        }

                        return result;
                    }
                }
            }
        }

        /// <summary>
        /// Asks a scalar SQL function about one goods id; Utils.GetBool converts whatever the
        /// function returns into the answer.
        /// </summary>
        public bool IsGoodsDisableCollapce(Guid aIdGoodsGlobal)
        {
            using (var connection = new SqlConnection(DataService.ConnectionString))
            {
                connection.Open();
                const string select = @"SELECT DBO.FN_IS_GOODS_DISABLE_COLLAPCE (@ID_GOODS_GLOBAL)";

                using (var command = new SqlCommand(select, connection))
                {
                    command.CommandType = CommandType.Text;
                    command.Parameters.Add("@ID_GOODS_GLOBAL", SqlDbType.UniqueIdentifier).Value = aIdGoodsGlobal;
                    var scalarResult = command.ExecuteScalar();

                    return Utils.GetBool(scalarResult);
                }
            }
        }

        #endregion

        #endregion
    }
}
