/*
 * Reads and writes supplier data checks and their per-check settings in SQL Server, using Dapper
 * queries and stored procedures over new connections plus a DataService_BL helper and a SqlLoader
 * for the older load and save paths. LoadSupplierChecks builds projections by attaching every
 * settings row, with its conditions from LoadConditions, to the check whose MNEMOCODE it matches.
 * The write methods (DeleteSettings, SaveSettings, both Save overloads) each run inside one
 * transaction that is committed on success and rolled back before the exception is rethrown.
 * RefreshGoodsGroups sends a goods group parameter to the server as XML and refills its scales
 * from the rows that come back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.MetaData.Server;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using System.Xml;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;
using Dapper;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck
{
    public class SupplierDataChecks_BL
    {
        private readonly DataService_BL _bl;
        private readonly SqlLoader<SUPPLIER_DATA_CHECK> _checkLoader;

        /// <summary>
        /// The DataService_BL instance runs Load's batch and supplies the connection string for
        /// Save and RefreshGoodsGroups; the other methods read ConnectionStringProvider.Current
        /// instead.
        /// </summary>
        public SupplierDataChecks_BL()
        {
            _bl = new DataService_BL();
            _checkLoader = new SqlLoader<SUPPLIER_DATA_CHECK>();
        }

        /// <summary>
        /// Загрузить список контроллей с их наборами параметров крторые применяются к пользователям из "Загрузки накладных"
        /// </summary>
        /// <returns></returns>
        public IList<SupplierCheckProjection> LoadSupplierChecks()
        {
            var query = "select * from dbo.SUPPLIER_CHECK_SETTINGS order by ID_SUPPLIER_CHECK_SETTINGS";
            var res = new List<SupplierCheckProjection>();
            using (var conn = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                // All settings rows are read once, ordered by id, and matched to checks in memory,
                // so each check's settings keep that id order.
                var settings = conn.Query<SUPPLIER_CHECK_SETTINGS>(query).ToList();

                var checks = conn.Query<SUPPLIER_DATA_CHECK>("USP_SUPPLIER_DATA_CHECKS_LOAD", commandType: CommandType.StoredProcedure).ToList();

                foreach (var check in checks)
                {
                    var setts = new List<SupplierSettingsProjection>();

                    // Matching uses ordinal, case-sensitive string equality, unlike the
                    // case-insensitive indexer of SUPPLIER_DATA_CHECKS; a check with no matching
                    // settings still gets a projection with an empty list.
                    foreach (var settised in settings.Where(s => s.MNEMOCODE == check.MNEMOCODE))
                    {
                        // LoadConditions opens its own connection, so this costs one extra query
                        // per settings row.
                        setts.Add(new SupplierSettingsProjection(settised, LoadConditions(settised.ID_SUPPLIER_CHECK_SETTINGS)));
                    }
                    res.Add(new SupplierCheckProjection(check, setts));
                }
            }
            return res;
        }

        public SUPPLIER_CHECK_SETTINGS LoadSettings(Guid id)
        {
            var query = "select * from SUPPLIER_CHECK_SETTINGS where ID_SUPPLIER_CHECK_SETTINGS = @id";
            SUPPLIER_CHECK_SETTINGS res;
            using (var conn = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                res = conn.QuerySingleOrDefault<SUPPLIER_CHECK_SETTINGS>(query, new { id = id });
            }
            return res;
        }

        public IList<SUPPLIER_CHECK_CONDITION> LoadConditions(Guid idSetting)
        {
            // The constant null column xx marks where the condition columns end; splitOn: "xx"
            // maps the columns from it onward to SUPPLIER_CHECK_CONDITION_IDS.
            var query = @"
select c.*, null as xx, i.* 
from SUPPLIER_CHECK_CONDITION c
    left join SUPPLIER_CHECK_CONDITION_IDS i on i.ID_SUPPLIER_CHECK_CONDITION = c.ID_SUPPLIER_CHECK_CONDITION
where c.ID_SUPPLIER_CHECK_SETTINGS = @id
order by c.ID_SUPPLIER_CHECK_CONDITION";

            IList<SUPPLIER_CHECK_CONDITION> res;
            using (var conn = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                // The join returns one row per id row, so a condition with three id rows arrives
                // three times; keying by condition id keeps one object that collects all three in
                // Ids.
                var conditions = new Dictionary<Guid, SUPPLIER_CHECK_CONDITION>();

                conn.Query<SUPPLIER_CHECK_CONDITION, SUPPLIER_CHECK_CONDITION_IDS, SUPPLIER_CHECK_CONDITION>(
                    query,
                    (c, ids) =>
                    {
                        SUPPLIER_CHECK_CONDITION command;
                        if (!conditions.TryGetValue(c.ID_SUPPLIER_CHECK_CONDITION, out command))
                        {
                            conditions.Add(c.ID_SUPPLIER_CHECK_CONDITION, c);
                            command = c;
                        }
                        
                        // An id row is attached only when it belongs to the condition that was
                        // kept for this key.
                        if (ids.ID_SUPPLIER_CHECK_CONDITION == command.ID_SUPPLIER_CHECK_CONDITION)
                        {
                            if (command.Ids == null) command.Ids = new List<SUPPLIER_CHECK_CONDITION_IDS>();
                            command.Ids.Add(ids);
                        }
                        return command;
                    }, new { id = idSetting }, splitOn: "xx"
                );

                // The result comes from the dictionary, not from Query's return value, which holds
                // a duplicate reference for every repeated row.
                res = conditions.Select(pair => pair.Value).ToList();
            }
            return res;
        }

        /// <summary>
        /// Удалить запись из SUPPLIER_CHECK_SETTINGS
        /// </summary>
        /// <param name="idSettings">id записи которую нужно удалить</param>
        public void DeleteSettings(Guid idSettings)
        {
            using (var conn = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                // The connection must be open before BeginTransaction can start a transaction on
                // it.
                conn.OpenConnection();
                using (var trans = conn.BeginTransaction())
                {
                    try
                    {
                        // The transaction is passed explicitly because a command on a connection
                        // with an open transaction must be enlisted in it.
                        conn.Query("USP_SUPPLIER_DATA_CHECKS_DELETE_SETTINGS", new { @ID_SUPPLIER_CHECK_SETTINGS = idSettings }, trans, commandType: CommandType.StoredProcedure);
                        trans.Commit();
                    }
                    catch (Exception)
                    {
                        trans.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Возвращает все контроли по поставщикам
        /// </summary>
        /// <returns>коллекция всех контролей по поставщику</returns>
        public SUPPLIER_DATA_CHECKS Load()
        {
            var ds = _bl.Execute("EXEC USP_SUPPLIER_DATA_CHECKS_LOAD");
            // Only the first result table of the batch is turned into check objects.
            var list = _checkLoader.GetList(ds.Tables[0]);
            var result = new SUPPLIER_DATA_CHECKS();
            result.Items.AddRange(list);
            return result;
        }

        /// <summary>
        /// Возвращает контроль поставщика
        /// </summary>
        /// <param name="code">код контроля</param>
        /// <returns>контроль поставщика</returns>
        public SUPPLIER_DATA_CHECK GetById(String code)
        {
            // Single quotes are doubled so the code stays inside the quoted SQL literal, for
            // example O'K becomes O''K.
            var safeCode = code == null ? null : code.Replace("'", "''");
            var result = _checkLoader.GetList("select * from SUPPLIER_DATA_CHECKS where MNEMOCODE = '{0}'", safeCode);
            // Returns the first matching row, or null when none matches or the loader returns
            // null.
            return (result != null && result.Count > 0) ? result[0] : null;
        }

        public void SaveSettings(SUPPLIER_CHECK_SETTINGS settings, IList<SUPPLIER_CHECK_CONDITION> conditions, IList<SUPPLIER_CHECK_CONDITION_IDS> ids)
        {
            // Arguments are checked before any connection is opened, so a null argument never
            // touches the database.
            if (settings == null) throw new ArgumentNullException("settings");
            if (conditions == null) throw new ArgumentNullException("conditions");
            if (ids == null) throw new ArgumentNullException("ids");

            using (var conn = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                conn.OpenConnection();
                using (var trans = conn.BeginTransaction())
                {
                    try
                    {
                        // The settings row, its conditions and their ids go to a single procedure
                        // call, with both lists serialized into the xmlc and xmli parameters.
                        conn.Query(
                            "USP_SUPPLIER_DATA_CHECKS_SAVE_SETTINGS",
                            new
                            {
                                id = settings.ID_SUPPLIER_CHECK_SETTINGS,
                                mnemocode = settings.MNEMOCODE,
                                act = settings.ACTION,
                                cond = settings.COMBINATION_RULE,
                                text = settings.TEXT,
                                xmlc = conditions.SerializeAsStoredProcParameter(),
                                xmli = ids.SerializeAsStoredProcParameter()
                            },
                            trans, 
                            commandType: CommandType.StoredProcedure
                        );
                        trans.Commit();
                    }
                    catch (Exception)
                    {
                        trans.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Сохраняет контроль поставщика в системе
        /// </summary>
        /// <param name="obj">контроль</param>
        public void Save(SUPPLIER_DATA_CHECKS obj)
        {
            // Copies the list into an array and saves it through the params overload.
            Save(obj.Items.ToArray());
        }

        /// <summary>
        /// Сохраняет массив контролей поставщика в системе
        /// </summary>
        /// <param name="items">контроль</param>
        public void Save(params SUPPLIER_DATA_CHECK[] items)
        {
            if (items == null) throw new ArgumentNullException("items");
            using (var conn = new SqlConnection(_bl.ConnectionString))
            {
                // One prepared command is reused for every item; only the parameter values change
                // inside the loop.
                using (var cmd = new SqlCommandEx("USP_SUPPLIER_DATA_CHECKS_SAVE", conn))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    var pMnemocode = cmd.Parameters.Add("@MNEMOCODE", System.Data.SqlDbType.VarChar, 60);
                    // ACTION and both override action columns are sent as VarChar of length 4.
                    var pAction = cmd.Parameters.Add("@ACTION", System.Data.SqlDbType.VarChar, 4);
                    var pParameters = cmd.Parameters.Add("@PARAMETERS", System.Data.SqlDbType.NText);
                    var pOverridedDocument = cmd.Parameters.Add("@OVERRIDED_DOCUMENT", System.Data.SqlDbType.Int);
                    var pOverridedActionSource = cmd.Parameters.Add("@OVERRIDED_ACTION_SOURCE", System.Data.SqlDbType.VarChar, 4);
                    var pOverridedActionTarget = cmd.Parameters.Add("@OVERRIDED_ACTION_TARGET", System.Data.SqlDbType.VarChar, 4);
                    var pForReplication = cmd.Parameters.Add("@FOR_REPLICATION", System.Data.SqlDbType.Bit);

                    conn.Open();
                    cmd.SqlCommand.Prepare();
                    // All items share one transaction: a failure on any item rolls back the rows
                    // already written in this call, and an empty array commits with no procedure
                    // calls.
                    var trans = conn.BeginTransaction();
                    try
                    {
                        cmd.SqlCommand.Transaction = trans;
                        foreach (var item in items)
                        {
                            pMnemocode.Value = item.MNEMOCODE;
                            pAction.Value = item._Action.Code;
                            // PARAMETERS is reset to DBNull for every item so XML from the
                            // previous item is not sent again when this item has no parameters.
                            pParameters.Value = DBNull.Value;

                            // Reading Parameters may build the parameter object from MNEMOCODE and
                            // PARAMETERS on first access and caches it on the item.
                            var param = item.Parameters;
                            if (param != null && param.HasParameters)
                            {
                                var doc = new XmlDocument();
                                // The root element is named XML because
                                // SUPPLIER_DATA_CHECK.CreateParameter reads parameters back only
                                // from a node of that name.
                                var root = doc.AddNode("XML");
                                param.ToXml(root);
                                pParameters.Value = doc.InnerXml;
                            }
                            // Null values become DBNull so the procedure receives SQL NULL rather
                            // than the parameter counting as unset.
                            if (item.OVERRIDED_DOCUMENT.HasValue)
                                pOverridedDocument.Value = item.OVERRIDED_DOCUMENT.Value;
                            else pOverridedDocument.Value = DBNull.Value;

                            if (item.OVERRIDED_ACTION_SOURCE != null)
                                pOverridedActionSource.Value = item.OVERRIDED_ACTION_SOURCE;
                            else pOverridedActionSource.Value = DBNull.Value;

                            if(item.OVERRIDED_ACTION_TARGET != null)
                                pOverridedActionTarget.Value = item.OVERRIDED_ACTION_TARGET;
                            else pOverridedActionTarget.Value = DBNull.Value;
                            if(item.FOR_REPLICATION.HasValue)
                                pForReplication.Value = item.FOR_REPLICATION;
                            else pForReplication.Value = DBNull.Value;

                            cmd.ExecuteNonQuery();
                        }
                        trans.Commit();
                    }
                    catch
                    {
                        trans.Rollback();
                        throw;
                    }
                }
            }
        }

        public void RefreshGoodsGroups(GoodsGroupAdpriceSchemaParameter parameter)
        {
            var paramDoc = new XmlDocument();
            var paramNode = paramDoc.AddNode("XML");
            // The parameter is written to XML before its scales are cleared, so the current scales
            // are still included in the request.
            parameter.ToXml(paramNode, true);
            parameter.Scales.Clear();

            using (var conn = new SqlConnection(_bl.ConnectionString))
            {
                using (var cmd = new SqlCommandEx("SUPPLIER_DATA_CHECK_GOODS_GROUP_PARAM_REFRESH", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@XMLPARAM", SqlDbType.NText)).Value = paramDoc.InnerXml;
                    conn.Open();
                    // Each returned row is turned into a scale, and rows for which FromDataReader
                    // returns null are skipped, so Scales ends up holding exactly the rows the
                    // procedure sent back.
                    var reader = cmd.SqlCommand.ExecuteReader();
                    while (reader.Read())
                    {
                        var item = GoodsGroupAdpriceScale.FromDataReader(reader);
                        if (item != null) parameter.Scales.Add(item);
                    }
                }
            }
        }
    }
}
