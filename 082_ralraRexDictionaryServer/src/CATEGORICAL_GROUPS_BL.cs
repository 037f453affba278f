/*
 * Reads and writes categorical groups of goods, the goods placed in them and links between pairs
 * of groups, using stored procedures or text queries against the database. Most reads pass a
 * command string to _bl.Execute and map the first result table with one of three loader fields.
 * Every write opens its own SqlConnection on _bl.ConnectionString and runs a procedure with typed
 * parameters. Save writes the identifier returned by the procedure back into the group, and the
 * group-based goods and link methods then read that ID. GetGoodsFilteredByKeywords runs
 * PrepareGoods and its select inside one open CustomDataService, because the select reads a
 * session temp table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml;
using ralraRex.Dictionary.BusinessObjects.CategoricalGroups;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.CommonEx.GoodsConcurrence;

namespace ralraRex.Dictionary.Server
{
    public class CATEGORICAL_GROUPS_BL
    {
        /// <summary>
        /// Shared by both constructors and the ConnectionString property: text queries go through
        /// its Execute, and every write builds its SqlConnection from its connection string.
        /// </summary>
        private readonly DataService_BL _bl;

        /// <summary>
        /// Passes straight through to _bl, so a value set here is used by later Execute calls and
        /// by every write that opens a connection. GoodsList(Guid[]) and GetGoodsFilteredByKeywords
        /// call CustomDataService statically and are not given this value.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return _bl.ConnectionString;
            }
            set
            {
                _bl.ConnectionString = value;
            }
        }

        /// <summary>
        /// Maps result tables to CATEGORICAL_GROUP objects for Load, CategoricalGroupsList and
        /// GoodsCategoricalGroups.
        /// </summary>
        private readonly SqlLoader<CATEGORICAL_GROUP> _categoricalGroupsLoader =
            new SqlLoader<CATEGORICAL_GROUP>();

        /// <summary>
        /// Maps goods-to-group rows for Goods2CategoricalGroupsList, both GoodsList overloads and
        /// SoldGoodsList.
        /// </summary>
        private readonly SqlLoader<GOODS_2_CATEGORICAL_GROUPS> _categoricalGroups2GoodsLoader =
            new SqlLoader<GOODS_2_CATEGORICAL_GROUPS>();

        /// <summary>
        /// Maps link rows for GoodsCategoricalGroupsLink and LinkedCategoricalGroups.
        /// </summary>
        private readonly SqlLoader<CATEGORICAL_GROUP_LINK> _categoricalGroupslinkLoader =
            new SqlLoader<CATEGORICAL_GROUP_LINK>();

        public CATEGORICAL_GROUPS_BL()
        {
            _bl = new DataService_BL();
        }

        /// <summary>
        /// Gives _bl the supplied connection string at construction, so no ConnectionString
        /// assignment is needed before the first call.
        /// </summary>
        public CATEGORICAL_GROUPS_BL(string connectionString)
        {
            _bl = new DataService_BL(connectionString);
        }

        /// <summary>
        /// Fetches one group by global ID and sends Guid.Empty as SQL NULL rather than as a quoted
        /// zero GUID. The result is null both when the procedure returns no table and when the
        /// first table has no rows, because FirstOrDefault on an empty list gives null.
        /// </summary>
        public CATEGORICAL_GROUP Load(Guid idGlobal)
        {
            var ds =
                _bl.Execute(string.Format("EXEC USP_CATEGORICAL_GROUPS_LOAD {0}",
                                          idGlobal == Guid.Empty ? "NULL" : string.Format("'{0}'", idGlobal)));
            return ds.Tables.Count > 0 ? _categoricalGroupsLoader.GetList(ds.Tables[0]).FirstOrDefault() : null;
        }

        /// <summary>
        /// Выполняет добавление и изменение групп номенклатур.
        /// Для добавления элемента, его идентификатор должен быть пустым.
        /// Заполняет идентификатор categoricalGroup при добавлении.
        /// </summary>
        /// <param name="categoricalGroup">Группа номенклатур</param>
        public void Save(CATEGORICAL_GROUP categoricalGroup)
        {
            var doc = new XmlDocument();
            // The group's ToXml output is nested under an XML root and a CATEGORICAL_GROUPS node,
            // and the text of the whole document is sent as @XMLDATA.
            var rootNode = doc.AddNode("XML");
            var node = rootNode.AddNode("CATEGORICAL_GROUPS");
            categoricalGroup.ToXml(node);

            using (var conn = new SqlConnection(_bl.ConnectionString))
            {
                var command = new SqlCommandEx("USP_CATEGORICAL_GROUPS_SAVE", conn);
                command.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.NText)).Value = doc.InnerXml;
                // @ID_GLOBAL is output-only, so its value can only be read once ExecuteNonQuery
                // has returned.
                command.Parameters.Add(new SqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier)).Direction =
                    ParameterDirection.Output;
                command.CommandType = CommandType.StoredProcedure;
                conn.Open();
                command.ExecuteNonQuery();

                // The is Guid test also rejects DBNull, which is what an output parameter holds
                // when the procedure sets no value.
                object resultValue = command.Parameters["@ID_GLOBAL"].Value;
                Guid? result = null;
                if (resultValue != null && resultValue is Guid)
                {
                    result = (Guid)resultValue;
                }

                // The group's ID is overwritten even when nothing came back. A group that had an
                // ID before the call therefore ends with Guid.Empty if the procedure returns no
                // Guid.
                categoricalGroup.ID_CATEGORICAL_GROUPS_GLOBAL = result ?? Guid.Empty;
            }
        }

        /// <summary>
        /// Only the goods ID and the bonus are sent, and no group is given. Which goods-to-group
        /// rows change is left to USP_UPD_GOODS_2_CATEGORICAL_GROUPS.
        /// </summary>
        public void SaveBonus(Guid goodsId, int bonus)
        {
            using (var conn = new SqlConnection(_bl.ConnectionString))
            {
                var command = new SqlCommandEx("USP_UPD_GOODS_2_CATEGORICAL_GROUPS", conn);
                command.Parameters.Add(new SqlParameter("@ID_GOODS_GLOBAL", SqlDbType.UniqueIdentifier)).Value = goodsId;
                command.Parameters.Add(new SqlParameter("@BONUS", SqlDbType.Int)).Value = bonus;
                command.CommandType = CommandType.StoredProcedure;
                conn.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Only the two global IDs are read from the arguments. The group's ID must already be
        /// filled, for example by Save or Load, or Guid.Empty is sent.
        /// </summary>
        public void AddGoods2CategoricalGroups(CATEGORICAL_GROUP categoricalGroup,
            GOODS_2_CATEGORICAL_GROUPS goods2CategoricalGroups)
        {
            using (var conn = new SqlConnection(_bl.ConnectionString))
            {
                var command = new SqlCommandEx("USP_ADD_GOODS_2_CATEGORICAL_GROUPS", conn);
                command.Parameters.Add(new SqlParameter("@ID_CATEGORICAL_GROUPS_GLOBAL", SqlDbType.UniqueIdentifier)).
                    Value = categoricalGroup.ID_CATEGORICAL_GROUPS_GLOBAL;
                command.Parameters.Add(new SqlParameter("@ID_GOODS_GLOBAL", SqlDbType.UniqueIdentifier)).Value =
                    goods2CategoricalGroups.ID_GOODS_GLOBAL;
                command.CommandType = CommandType.StoredProcedure;
                conn.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Adds one goods item to several groups over a single open connection. The command and
        /// both parameters are built once, and only the group parameter's value changes between
        /// executions. An empty sequence opens the connection and runs nothing. No transaction is
        /// opened here, so rows added by earlier calls stay if a later call throws.
        /// </summary>
        public void AddGoods2CategoricalGroups(Guid idGoodsGlobal, IEnumerable<Guid> idsCategoricalGroup)
        {
            using (var conn = new SqlConnection(_bl.ConnectionString))
            using (var command = new SqlCommand("USP_ADD_GOODS_2_CATEGORICAL_GROUPS", conn) { CommandType = CommandType.StoredProcedure })
            {
                command.Parameters.AddWithValue("ID_GOODS_GLOBAL", idGoodsGlobal);
                // The reference is kept so the loop can reassign the value. Each group ID is set
                // before its ExecuteNonQuery, so the initial Guid.Empty is never sent.
                SqlParameter prmIdCategotyGlobal = command.Parameters.AddWithValue("ID_CATEGORICAL_GROUPS_GLOBAL", Guid.Empty);
                conn.Open();
                foreach (Guid g in idsCategoricalGroup)
                {
                    prmIdCategotyGlobal.Value = g;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Reduces both objects to their global IDs and hands them to the Guid overload.
        /// </summary>
        public void DeleteGoodsFromCategoricalGroups(CATEGORICAL_GROUP categoricalGroup,
            GOODS_2_CATEGORICAL_GROUPS goods2CategoricalGroups)
        {
            DeleteGoodsFromCategoricalGroups(categoricalGroup.ID_CATEGORICAL_GROUPS_GLOBAL,
                                             goods2CategoricalGroups.ID_GOODS_GLOBAL);
        }

        /// <summary>
        /// idGoodsGroup is sent as the goods ID of the pairing to remove, together with the group
        /// ID.
        /// </summary>
        public void DeleteGoodsFromCategoricalGroups(Guid idCategoricalGroupGlobal, Guid idGoodsGroup)
        {
            using (var conn = new SqlConnection(_bl.ConnectionString))
            using (var command = new SqlCommand("USP_DEL_GOODS_FROM_CATEGORICAL_GROUPS", conn) { CommandType = CommandType.StoredProcedure })
            {
                command.Parameters.AddWithValue("ID_CATEGORICAL_GROUPS_GLOBAL", idCategoricalGroupGlobal);
                command.Parameters.AddWithValue("ID_GOODS_GLOBAL", idGoodsGroup);
                conn.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Only the group's ID is sent. The ID field of the passed object is left as it was after
        /// the delete.
        /// </summary>
        public void DeleteCategoricalGroups(CATEGORICAL_GROUP categoricalGroup)
        {
            using (var conn = new SqlConnection(_bl.ConnectionString))
            {
                var command = new SqlCommandEx("USP_DEL_CATEGORICAL_GROUPS", conn);
                command.Parameters.Add(new SqlParameter("@ID_CATEGORICAL_GROUPS_GLOBAL", SqlDbType.UniqueIdentifier)).
                    Value = categoricalGroup.ID_CATEGORICAL_GROUPS_GLOBAL;
                command.CommandType = CommandType.StoredProcedure;
                conn.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns every row of the first result table of PL_CATEGORICAL_GROUPS as a group.
        /// </summary>
        public List<CATEGORICAL_GROUP> CategoricalGroupsList()
        {
            DataSet ds = _bl.Execute(string.Format("EXEC PL_CATEGORICAL_GROUPS"));
            return _categoricalGroupsLoader.GetList(ds.Tables[0]);
        }

        /// <summary>
        /// A null group gives an empty list without any query. A group whose ID is Guid.Empty is
        /// still queried, with NULL as the argument.
        /// </summary>
        public List<GOODS_2_CATEGORICAL_GROUPS> Goods2CategoricalGroupsList(CATEGORICAL_GROUP cg)
        {
            if (cg == null)
            {
                return new List<GOODS_2_CATEGORICAL_GROUPS>();
            }
            DataSet ds = _bl.Execute(string.Format("PL_GOODS_2_CATEGORICAL_GROUPS {0}",
                cg.ID_CATEGORICAL_GROUPS_GLOBAL == Guid.Empty ? "NULL" : string.Format("'{0}'", cg.ID_CATEGORICAL_GROUPS_GLOBAL)));
            return _categoricalGroups2GoodsLoader.GetList(ds.Tables[0]);
        }

        /// <summary>
        /// Runs the same procedure with a NULL group and a second argument of 1. The Guid[]
        /// overload passes Guid.Empty and true in those two positions and adds a goods filter.
        /// </summary>
        public List<GOODS_2_CATEGORICAL_GROUPS> GoodsList()
        {
            DataSet ds = _bl.Execute("PL_GOODS_2_CATEGORICAL_GROUPS NULL, 1");

            return _categoricalGroups2GoodsLoader.GetList(ds.Tables[0]);
        }

        /// <summary>
        /// Returns the goods of categorical groups, restricted to the given goods.
        /// </summary>
        /// <param name="filteredGoods">Global ids of the goods to keep</param>
        /// <returns>List of goods groups.</returns>
        public List<GOODS_2_CATEGORICAL_GROUPS> GoodsList(Guid[] filteredGoods)
        {
            // Each goods ID is serialised by ObjectXmlSerializer.ToXml under the element name
            // ID_GOODS_GLOBAL, and the XML text is sent as the xml-typed @FILTER. This call goes
            // through CustomDataService rather than _bl.
            DataSet ds = CustomDataService.ExecStoredProc("PL_GOODS_2_CATEGORICAL_GROUPS", new[]
            {
                CustomDataService.CreateNullableSqlParameter("@ID_CATEGORICAL_GROUPS",SqlDbType.UniqueIdentifier,Guid.Empty),
                CustomDataService.CreateNullableSqlParameter("@EXT",SqlDbType.Bit,true),
                CustomDataService.CreateNullableSqlParameter("@FILTER",SqlDbType.Xml,ObjectXmlSerializer.ToXml(filteredGoods,"ID_GOODS_GLOBAL").InnerXml)
            }).AsDataSet();

            return _categoricalGroups2GoodsLoader.GetList(ds.Tables[0]);
        }


        /// <summary>
        /// Guid.Empty returns an empty list without a query. Any other ID is quoted into the
        /// PL_GOODS_SOLD_WITH_CUR call, and its rows are mapped as goods-to-group entries.
        /// </summary>
        public List<GOODS_2_CATEGORICAL_GROUPS> SoldGoodsList(Guid idGoods)
        {
            if (idGoods == Guid.Empty)
            {
                return new List<GOODS_2_CATEGORICAL_GROUPS>();
            }
            DataSet ds = _bl.Execute(string.Format("PL_GOODS_SOLD_WITH_CUR '{0}'", idGoods));
            return _categoricalGroups2GoodsLoader.GetList(ds.Tables[0]);
        }

        /// <summary>
        /// The reverse lookup: groups that contain the given goods item. Guid.Empty returns an
        /// empty list without a query.
        /// </summary>
        public List<CATEGORICAL_GROUP> GoodsCategoricalGroups(Guid idGoods)
        {
            if (idGoods == Guid.Empty)
            {
                return new List<CATEGORICAL_GROUP>();
            }
            DataSet ds = _bl.Execute(string.Format("PL_CATEGORICAL_GROUPS_2_GOODS '{0}'", idGoods));
            return _categoricalGroupsLoader.GetList(ds.Tables[0]);
        }

        /// <summary>
        /// Takes the numeric goods ID, not the global Guid, and has no zero check. For example, 42
        /// becomes PL_CATEGORICAL_GROUPS_LINK_2_GOODS '42', and 0 is sent as '0' in the same way.
        /// </summary>
        public List<CATEGORICAL_GROUP_LINK> GoodsCategoricalGroupsLink(long idGoods)
        {
            DataSet ds = _bl.Execute(string.Format("PL_CATEGORICAL_GROUPS_LINK_2_GOODS '{0}'", idGoods));
            return _categoricalGroupslinkLoader.GetList(ds.Tables[0]);
        }

        /// <summary>
        /// Lists the link rows of the given group. Guid.Empty returns an empty list without a
        /// query.
        /// </summary>
        public List<CATEGORICAL_GROUP_LINK> LinkedCategoricalGroups(Guid categoricalGroup)
        {
            if (categoricalGroup == Guid.Empty)
            {
                return new List<CATEGORICAL_GROUP_LINK>();
            }
            DataSet ds = _bl.Execute(string.Format("PL_LINKED_CATEGORICAL_GROUPS '{0}'", categoricalGroup));
            return _categoricalGroupslinkLoader.GetList(ds.Tables[0]);
        }

        /// <summary>
        /// The groups' current IDs are sent as ONE and TWO in argument order.
        /// DelCategoricalGroupsLink takes the same pair as plain Guids.
        /// </summary>
        public void AddCategoricalGroupsLink(CATEGORICAL_GROUP categoricalGroupOne,
            CATEGORICAL_GROUP categoricalGroupTwo)
        {
            using (var conn = new SqlConnection(_bl.ConnectionString))
            {
                var command = new SqlCommandEx("USP_LINK_CATEGORICAL_GROUPS", conn);
                command.Parameters.Add(new SqlParameter("@ID_CATEGORICAL_GROUPS_GLOBAL_ONE", SqlDbType.UniqueIdentifier))
                    .Value = categoricalGroupOne.ID_CATEGORICAL_GROUPS_GLOBAL;
                command.Parameters.Add(new SqlParameter("@ID_CATEGORICAL_GROUPS_GLOBAL_TWO", SqlDbType.UniqueIdentifier))
                    .Value = categoricalGroupTwo.ID_CATEGORICAL_GROUPS_GLOBAL;
                command.CommandType = CommandType.StoredProcedure;
                conn.Open();
                command.ExecuteNonQuery();
            }
        }

        public void DelCategoricalGroupsLink(Guid idCategoricalGroupOne, Guid idCategoricalGroupTwo)
        {
            using (var conn = new SqlConnection(_bl.ConnectionString))
            {
                var command = new SqlCommandEx("USP_UNLINK_CATEGORICAL_GROUPS", conn);
                command.Parameters.Add(new SqlParameter("@ID_CATEGORICAL_GROUPS_GLOBAL_ONE", SqlDbType.UniqueIdentifier))
                    .Value = idCategoricalGroupOne;
                command.Parameters.Add(new SqlParameter("@ID_CATEGORICAL_GROUPS_GLOBAL_TWO", SqlDbType.UniqueIdentifier))
                    .Value = idCategoricalGroupTwo;
                command.CommandType = CommandType.StoredProcedure;
                conn.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The pair is sent in the order group, then linked group. The same order is used by
        /// SaveLinkRating.
        /// </summary>
        public void SaveLinkDescription(Guid categoricalGroup, Guid linkedCategoricalGroup, string description)
        {
            using (var conn = new SqlConnection(_bl.ConnectionString))
            {
                var command = new SqlCommandEx("USP_UPD_CATEGORICAL_GROUPS_LINK_DESC", conn);
                command.Parameters.Add(new SqlParameter("@ID_CATEGORICAL_GROUPS_GLOBAL", SqlDbType.UniqueIdentifier))
                    .Value = categoricalGroup;
                command.Parameters.Add(
                    new SqlParameter("@ID_LINKED_CATEGORICAL_GROUPS_GLOBAL", SqlDbType.UniqueIdentifier)).Value =
                    linkedCategoricalGroup;
                command.Parameters.Add(new SqlParameter("@DESCRIPTION", SqlDbType.NVarChar))
                    .Value = description;
                command.CommandType = CommandType.StoredProcedure;
                conn.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns false, with result left null, when the filter is empty, yields no keywords or
        /// PrepareGoods fails. Otherwise it returns true with the matching global IDs, and that
        /// array can be empty when no goods match.
        /// </summary>
        public bool GetGoodsFilteredByKeywords(string filter, out Guid[] result)
        {
            //pre-init out with fail-case.
            result = null;

            //if no filter or invalid filter, returning without filtering;
            if (string.IsNullOrEmpty(filter)) return false;
            //if filter did not split into keywords, returning without filter result.
            var keywords = Concurence.SplitIntoKeywords(filter);
            if (keywords.Length == 0) return false;

            // A # temp table is visible only in the session that created it. PrepareGoods fills
            // #concured_goods and the select reads it, so both run while this instance is open,
            // before disposal.
            using (var ds = new CustomDataService())
            {
                //opening connection.
                ds.OpenConnection();

                //select ids of matched goods into temp table. Table is Linked to connection and, so, actual only in current session.
                if (Concurence.PrepareGoods(keywords))
                {
                    // Keeps each goods row whose id_goods appears in #concured_goods and maps its
                    // id_goods_global through SimpleGuidDataLoader, which drops Guid.Empty values.
                    result =
                        CustomDataService.ExecText(@"
                        select 
                            id_goods_global
                        from goods g
                        where 1=1
                        and exists (select 
                                        null 
                                    from #concured_goods cg 
                                    where cg.id_goods=g.id_goods)")
                            .AsCustomDataServiceReader<SimpleGuidDataLoader>().Collection
                            .ToArray();

                    return true;

                }
                // Same outcome as the invalid-filter cases: result stays null.
                return false;
            }
        }


        /// <summary>
        /// Stores a rating for the link from categoricalGroup to linkedCategoricalGroup.
        /// </summary>
        public void SaveLinkRating(Guid categoricalGroup, Guid linkedCategoricalGroup, int rating)
        {
            using (var conn = new SqlConnection(_bl.ConnectionString))
            {
                var command = new SqlCommandEx("USP_UPD_CATEGORICAL_GROUPS_LINK_RATING", conn);
                command.Parameters.Add(new SqlParameter("@ID_CATEGORICAL_GROUPS_GLOBAL", SqlDbType.UniqueIdentifier))
                    .Value = categoricalGroup;
                command.Parameters.Add(
                    new SqlParameter("@ID_LINKED_CATEGORICAL_GROUPS_GLOBAL", SqlDbType.UniqueIdentifier)).Value =
                    linkedCategoricalGroup;
                // Non-positive ratings are sent as NULL. For example, 0 or -3 sends DBNull, while
                // 4 sends 4.
                command.Parameters.Add(new SqlParameter("@RATING", SqlDbType.Int))
                    .Value = rating > 0 ? rating : (object)DBNull.Value;
                command.CommandType = CommandType.StoredProcedure;
                conn.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Defines a simple loader to ease the day.
        /// </summary>
        private class SimpleGuidDataLoader : GenericCollectionDataLoader<Guid>
        {
            /// <summary>
            /// Reads every row, converts column 0 with the GetGuid extension, and adds the result
            /// unless it equals Guid.Empty.
            /// </summary>
            protected override void InternalRead(SqlDataReader reader)
            {
                while (reader.Read())
                {
                    var g = reader.GetValue(0).GetGuid();
                    if (g != Guid.Empty) Collection.Add(g);
                }
            }
        }
    }
}
