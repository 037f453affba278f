/*
 * Reads and writes import-remains documents in SQL Server through stored procedures and a few
 * direct queries. Most reads go through dataService.Execute and SqlLoaderEx, which map result
 * tables to objects. The batched Save writes the head first, then sends rows in chunks of 50, all
 * in one transaction. Each chunk carries the head's returned id and New flag, plus an InputOutput
 * flag that is passed from one chunk to the next. The only state shared between calls is the
 * DataService_BL instance, which supplies the connection string and Execute.
 */
using ralraRex.CommonEx.Base.BlUtils;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.Server;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using Dapper;

namespace ralraRex.ImportRemains.Server
{
    /// <summary>
    /// Holds no per-call state; each method builds its own command, and the SqlConnection-based
    /// ones open and dispose their own connection.
    /// </summary>
    public class IMPORT_REMAINS_BL
    {
        /// <summary>
        /// Created once per instance; supplies ConnectionString for direct ADO.NET and Dapper
        /// calls, and Execute for string-built EXEC statements.
        /// </summary>
        private DataService_BL dataService;

        public IMPORT_REMAINS_BL()
        {
            dataService = new DataService_BL();
        }

        /// <summary>
        /// Runs USP_GTD_SUGGEST with the typed key and goods id and returns the first column of
        /// each row. Empty strings are skipped. The list is fully built before the connection is
        /// disposed.
        /// </summary>
        public IEnumerable<String> SuggestIssuedBy(String key, long id_goods)
        {
            List<string> result = new List<string>();
            using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
            {
                using (SqlCommandEx cmd = new SqlCommandEx("USP_GTD_SUGGEST", cn))
                {
                    cmd.Parameters.Add(new SqlParameter("@NAME", SqlDbType.VarChar, 1024)).Value = key;
                    cmd.Parameters.Add(new SqlParameter("@ID_GOODS", SqlDbType.BigInt)).Value = id_goods;
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cn.Open();

                    // SqlCommandEx wraps a SqlCommand, so the reader is taken from the inner
                    // command that carries the parameters set above.
                    using (SqlDataReader reader = cmd.SqlCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string val = reader.GetString(0);
                            if (!String.IsNullOrEmpty(val)) { result.Add(val); }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Maps only the first result table of USP_IMPORT_REMAINS_LIST to document heads; no rows
        /// are loaded.
        /// </summary>
        public List<IMPORT_REMAINS> List()
        {
            string sql = String.Format("EXEC USP_IMPORT_REMAINS_LIST");
            DataSet ds = dataService.Execute(sql);
            SqlLoaderEx<IMPORT_REMAINS> loader = new SqlLoaderEx<IMPORT_REMAINS>();
            List<IMPORT_REMAINS> item = loader.GetList(ds.Tables[0]);
            return item;
        }

        /// <summary>
        /// Expects three result tables: head (0), rows (1) and Kiz items (2). Guid.Empty is sent as
        /// NULL and a real id is quoted, so Load(Guid.Empty, false) runs "EXEC
        /// USP_IMPORT_REMAINS_LOAD NULL, 0".
        /// </summary>
        public IMPORT_REMAINS Load(Guid itemId, bool isCopy)
        {
            string sql = String.Format("EXEC USP_IMPORT_REMAINS_LOAD {0}, {1}",
                (itemId == Guid.Empty ? "NULL" : "'" + itemId + "'"),
                (isCopy ? 1 : 0));

            DataSet ds = dataService.Execute(sql);
            SqlLoaderEx<IMPORT_REMAINS> loader = new SqlLoaderEx<IMPORT_REMAINS>();
            SqlLoaderEx<IMPORT_REMAINS_ITEM> itemLoader = new SqlLoaderEx<IMPORT_REMAINS_ITEM>();
            SqlLoaderEx<ralraRex.Kiz.Extensions.Markings.KizItem> kizLoader = new SqlLoaderEx<ralraRex.Kiz.Extensions.Markings.KizItem>();

            IMPORT_REMAINS item = loader.LoadItem(ds.Tables[0]);
            item.Items.AddRange(itemLoader.GetList(ds.Tables[1]));

            // Indexes rows by ID_IMPORT_REMAINS_ITEM_GLOBAL so Kiz items attach in one pass. If
            // two rows share an id, the first one wins.
            Dictionary<Guid, IMPORT_REMAINS_ITEM> indexer = new Dictionary<Guid, IMPORT_REMAINS_ITEM>();

            foreach (IMPORT_REMAINS_ITEM item_ in item.Items)
            {
                if (!indexer.ContainsKey(item_.ID_IMPORT_REMAINS_ITEM_GLOBAL))
                {
                    indexer.Add(item_.ID_IMPORT_REMAINS_ITEM_GLOBAL, item_);
                }
            }

            if (ds.Tables[2].Rows.Count > 0)
            {
                // A Kiz item whose ID_DOCUMENT_ITEM matches no loaded row is dropped without
                // error.
                foreach (ralraRex.Kiz.Extensions.Markings.KizItem item_ in kizLoader.GetList(ds.Tables[2]))
                {
                    if (indexer.ContainsKey(item_.ID_DOCUMENT_ITEM))
                    {
                        indexer[item_.ID_DOCUMENT_ITEM].Kiz.Add(item_);
                    }
                }
            }

            return item;
        }

        /// <summary>
        /// Same as Load(itemId, false), so the procedure is told this is not a copy.
        /// </summary>
        public IMPORT_REMAINS Load(Guid itemId)
        {
            return Load(itemId, false);
        }

        /// <summary>
        /// The id is formatted into the EXEC text in quotes; no result is read back.
        /// </summary>
        public void Delete(Guid itemId)
        {
            string sql = String.Format("EXEC USP_IMPORT_REMAINS_DEL '{0}'", itemId);
            dataService.Execute(sql);
        }

        public void Restore(Guid itemId)
        {
            string sql = String.Format("EXEC USP_IMPORT_REMAINS_RESTORE '{0}'", itemId);
            dataService.Execute(sql);
        }

        /// <summary>
        /// Serializes the whole document with ToXml under XML/IMPORT_REMAINS and sends it in one
        /// call. No transaction is opened here, and no return value is checked.
        /// </summary>
        public void Save(IMPORT_REMAINS item)
        {
            XmlDocument xd = new System.Xml.XmlDocument();
            XmlNode xn = Utils.AddNode(xd, "XML");
            XmlNode xe = Utils.AddNode(xn, "IMPORT_REMAINS");

            item.ToXml(xe);

            using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("USP_IMPORT_REMAINS_SAVE", cn);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.Add("@XML_DATA", SqlDbType.NText).Value = xd.InnerXml;

                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Saves the head and then the rows in chunks, reporting progress through bw. It throws
        /// InvalidOperationException if the head or any chunk returns nonzero, and nothing is
        /// committed in that case.
        /// </summary>
        public void Save(IMPORT_REMAINS obj, BackgroundWorker bw)
        {
            XmlDocument xd = new System.Xml.XmlDocument();

            #region Head

            XmlNode xn = Utils.AddNode(xd, "XML");
            XmlNode xe = Utils.AddNode(xn, "IMPORT_REMAINS");

            obj.ToXmlHead(xe);

            int returnValue = 0;

            using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
            {
                cn.Open();

                // One transaction spans the head and every chunk, so a rollback at any step leaves
                // no part of this save behind.
                SqlTransaction tran = cn.BeginTransaction(IsolationLevel.ReadCommitted);
                SqlCommand cmd = new SqlCommand("USP_IMPORT_REMAINS_HEAD_SAVE", cn, tran);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.Add("@XML_DATA", SqlDbType.NText).Value = xd.InnerXml;
                // The head procedure returns the row id and whether the document is new; every
                // chunk call below passes both back.
                cmd.Parameters.Add("@ID_ROW", SqlDbType.UniqueIdentifier).Direction = System.Data.ParameterDirection.Output;
                cmd.Parameters.Add("@New", SqlDbType.Bit).Direction = System.Data.ParameterDirection.Output;
                cmd.Parameters.Add("@Return", SqlDbType.Bit).Direction = System.Data.ParameterDirection.ReturnValue;

                cmd.ExecuteNonQuery();
                returnValue = (int)cmd.Parameters["@Return"].Value;
                if (returnValue != 0)
                {
                    tran.Rollback();
                    throw new InvalidOperationException(String.Format("USP_IMPORT_REMAINS_HEAD_SAVE returned {0}; the document was not saved.", returnValue));
                }

                // Read only after the return check, because a rejected head has already been
                // rolled back.
                Guid id = (Guid)cmd.Parameters["@ID_ROW"].Value;
                bool newItem = Convert.ToBoolean(cmd.Parameters["@New"].Value);

                #endregion

                #region Rows

                // Chunk size. The last chunk shrinks to the rows left: with 120 rows the ranges
                // are 0-49, 50-99 and 100-119, with count becoming 20.
                int count = 50;
                int from = 0;
                // Starts false; each chunk's output value becomes the next chunk's input, so the
                // procedure can carry state across calls.
                bool flag = false;

                // With zero rows the loop is skipped and the head alone is committed.
                while (from < obj.Items.Count)
                {
                    xd = new System.Xml.XmlDocument();
                    xn = Utils.AddNode(xd, "XML");
                    xe = null;
                    xe = Utils.AddNode(xn, "IMPORT_REMAINS");

                    //счетчик
                    if (from + count > obj.Items.Count)
                    {
                        count = obj.Items.Count - from;
                    }

                    // The end index is inclusive, hence the minus one.
                    obj.ToXmlItem(xe, from, from + count - 1);

                    cmd = new SqlCommand("USP_IMPORT_REMAINS_ITEMS_SAVE", cn, tran);
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.Add("@XML_DATA", SqlDbType.NText).Value = xd.InnerXml;
                    cmd.Parameters.Add("@ID_ROW", SqlDbType.UniqueIdentifier).Value = id;
                    cmd.Parameters.Add("@New", SqlDbType.Bit).Value = newItem;
                    SqlParameter par = new SqlParameter("@Flag", SqlDbType.Bit);
                    par.Value = flag;
                    par.Direction = System.Data.ParameterDirection.InputOutput;
                    cmd.Parameters.Add(par);
                    cmd.Parameters.Add("@Return", SqlDbType.Bit).Direction = System.Data.ParameterDirection.ReturnValue;

                    cmd.ExecuteNonQuery();
                    returnValue = (int)cmd.Parameters["@Return"].Value;
                    flag = (bool)cmd.Parameters["@Flag"].Value;

                    // Any nonzero return from a batch rolls back the head and all earlier batches.
                    // The method then throws, so the caller can tell a rejected save from a
                    // successful one.
                    if (returnValue != 0)
                    {
                        tran.Rollback();
                        throw new InvalidOperationException(String.Format("USP_IMPORT_REMAINS_ITEMS_SAVE returned {0}; the document was not saved.", returnValue));
                    }

                    from += count;

                    // Integer percent of rows sent: with 120 rows the three reports are 41, 83 and
                    // 100.
                    int percent = from * 100 / obj.Items.Count;
                    // BackgroundWorker.ReportProgress throws InvalidOperationException when
                    // WorkerReportsProgress is false, so the caller's worker must enable it if
                    // there are rows.
                    bw.ReportProgress(percent);
                }

                // Commit happens only after every chunk has returned zero.
                tran.Commit();
            }

            #endregion
        }

        /// <summary>
        /// Passes the document id and the current user's guid, both formatted by
        /// BlUtils.GuidToString, to the processing procedure.
        /// </summary>
        public void Proc(Guid idImportInvoice)
        {
            dataService.Execute(String.Format("EXEC USP_IMPORT_REMAINS_PROC {0}, {1}", 
            ralraRex.CommonEx.Base.BlUtils.BlUtils.GuidToString(idImportInvoice),
            ralraRex.CommonEx.Base.BlUtils.BlUtils.GuidToString(SecurityContextEx.USER_GUID)));
        }

        /// <summary>
        /// Mirrors Proc with the unprocess procedure and the same two arguments.
        /// </summary>
        public void UnProc(Guid idImportInvoice)
        {
            dataService.Execute(String.Format("EXEC USP_IMPORT_REMAINS_UNPROC {0}, {1}",
            ralraRex.CommonEx.Base.BlUtils.BlUtils.GuidToString(idImportInvoice),
            ralraRex.CommonEx.Base.BlUtils.BlUtils.GuidToString(SecurityContextEx.USER_GUID)));
        }

        /// <summary>
        /// Sends the document ids as XML with one ID_DOCUMENT node per guid; an empty list sends
        /// just the root. Returns quantities summed per long key.
        /// </summary>
        public Dictionary<long, decimal> GetLots(List<Guid> docs)
        {
            Dictionary<long, decimal> result = new Dictionary<long, decimal>();
            XmlDocument x = new XmlDocument();
            XmlNode root = Utils.AddNode(x, "XML");
            foreach (Guid g in docs)
            {
                Utils.AddNode(root, "ID_DOCUMENT", g);
            }

            DataSet res = new DataSet();

            using (SqlDataAdapter sda = new SqlDataAdapter())
            {
                using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
                {
                    sda.SelectCommand = new SqlCommandEx("USP_IMPORT_REMAINS_GET_LOTS", cn).SqlCommand;
                    sda.SelectCommand.CommandType = CommandType.StoredProcedure;
                    sda.SelectCommand.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.NText)).Value = x.InnerXml;
                    // Fill opens and closes the connection itself, so no explicit Open is needed.
                    sda.Fill(res);
                }
            }

            // Any other result shape yields an empty dictionary rather than an exception. Rows (7,
            // 2.5), (7, 1.5) and (9, 3) sum to {7: 4.0, 9: 3}.
            if (res.Tables.Count == 1 && res.Tables[0].Columns.Count >= 2 && res.Tables[0].Columns[0].DataType == typeof(long) && res.Tables[0].Columns[1].DataType == typeof(decimal))
            {
                foreach (DataRow row in res.Tables[0].Rows)
                {
                    if (!result.ContainsKey((long)row[0])) { result.Add((long)row[0], 0); }
                    result[(long)row[0]] += (decimal)row[1];
                }
            }

            return result;
        }

        /// <summary>
        /// The COUNT is converted to bool, so any matching setting row gives true and none gives
        /// false.
        /// </summary>
        public bool IsLgotaStore(long idStore)
        {
            using (var connection = new SqlConnection(dataService.ConnectionString))
            {
                return connection.ExecuteScalar<bool>("SELECT COUNT(1) FROM dbo.lgota_recipe_settings WHERE name = 'STORE' AND value = @idStore", new { idStore });
            }
        }

        /// <summary>
        /// True when at least one service link row exists for the given contract goods id.
        /// </summary>
        public bool ExistGosContractForService(Guid idGosContractGoods)
        {
            using (var connection = new SqlConnection(dataService.ConnectionString))
            {
                return connection.ExecuteScalar<bool>(
                    "SELECT COUNT(1) FROM dbo.GOS_CONTRACT_GOODS_2_SERVICE WHERE ID_GOS_CONTRACT_GOODS_GLOBAL = @idGosContractGoods", new { idGosContractGoods });
            }
        }
    }
}
