/*
 * Decides whether replicated rows may be imported by querying the replication database through
 * ReplicationConnection.Connection. IsCanImport checks that the stored procedures named in a
 * manifest item exist, and remembers the answer per table name. CanImport loads a document tree
 * for the session and walks up from the rows of a child table, one level at a time through
 * NextLevel, until ContainRootDocument finds a table marked IMPORT in the active configuration.
 * Both entry points first set the shared replicationConfig field, which LoadTree then reads. The
 * table list is held in a static field shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.CommonEx;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Replication;
using ReplicationLib.ReplConfig;

namespace ReplicationLib.Client
{
    public class IMPORT_TABLE_BL
    {
        /// <summary>
        /// Maps a table name to the result of the stored-procedure check; nothing here clears it,
        /// so an answer stays for the life of the instance.
        /// </summary>
        private Dictionary<string, bool> IsCanImportCache = new Dictionary<string, bool>();
        /// <summary>
        /// Rows of the document tree; null until CanImport loads it, and set back to null by
        /// ClearDocumentTree.
        /// </summary>
        private List<IMPORT_TABLE_ITEM> documentTree;
        /// <summary>
        /// Overwritten by each IsCanImport and CanImport call; LoadTree reads its id, so one of
        /// them must have set it first.
        /// </summary>
        private REPLICATION_CONFIG replicationConfig;
        /// <summary>
        /// Static and shared by all instances; the constructor and the property load it only while
        /// it is still null.
        /// </summary>
        private static List<ReplicationTable> replicationTable;

        public IMPORT_TABLE_BL()
        {
            if (replicationTable == null)
            {
                replicationTable = LoadReplicationTable();
            }
        }

        /// <summary>
        /// Таблицы учавствующие в репликации
        /// </summary>
        public static List<ReplicationTable> ReplicationTable
        {
            get
            {
                if (replicationTable == null)
                {
                    replicationTable = LoadReplicationTable();
                }
                return replicationTable;
            }
        }

        /// <summary>
        /// Очистить дерево документов
        /// </summary>
        public void ClearDocumentTree()
        {
            // Does nothing when no tree has been loaded yet.
            if (documentTree != null)
            {
                documentTree.Clear();
                documentTree = null;
            }
        }

        /// <summary>
        /// Загружает дерево
        /// </summary>
        /// <returns></returns>
        private List<IMPORT_TABLE_ITEM> LoadTree(Guid sessionId)
        {
            DataSet ds = new DataSet();
            SqlDataAdapter da = new SqlDataAdapter();
            // Runs USP_REPLICATION_DOCUMENT_TREE for the current configuration id and the given
            // session id, then maps the rows to IMPORT_TABLE_ITEM objects with SqlLoaderEx.
            SqlCommandEx sqlCommand = new SqlCommandEx("USP_REPLICATION_DOCUMENT_TREE", ReplicationConnection.Connection);
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.AddParameterIn("@ID_REPLICATION_CONFIG", SqlDbType.UniqueIdentifier, replicationConfig.ID_REPLICATION_CONFIG);
            sqlCommand.AddParameterIn("@ID_REPLICATION_SESSION", SqlDbType.UniqueIdentifier, sessionId);
            da.SelectCommand = sqlCommand.SqlCommand;
            da.Fill(ds);
            SqlLoaderEx<IMPORT_TABLE_ITEM> loader = new SqlLoaderEx<IMPORT_TABLE_ITEM>();
            // Only the first result table is read.
            return loader.GetList(ds.Tables[0]);
        }

        /// <summary>
        /// Загружает список таблиц учавствующих в репликации. 
        /// Возвращает список импортируемых таблиц и таблиц, необходимых для проверки корневого дерева
        /// </summary>
        /// <returns></returns>
        private static List<ReplicationTable> LoadReplicationTable()
        {
            DataSet ds = new DataSet();
            SqlDataAdapter da = new SqlDataAdapter();
            // Takes no parameters, so the list does not depend on any configuration or session.
            SqlCommandEx sqlCommand = new SqlCommandEx("USP_REPLICATION_TABLE", ReplicationConnection.Connection);
            sqlCommand.CommandType = CommandType.StoredProcedure;
            da.SelectCommand = sqlCommand.SqlCommand;
            da.Fill(ds);
            SqlLoaderEx<ReplicationTable> loader = new SqlLoaderEx<ReplicationTable>();
            return loader.GetList(ds.Tables[0]);
        }

        /// <summary>
        /// Проверка, что все хранимые процедуры, указанные в EDW, присутствуют в базе
        /// </summary>
        private bool IsReplicationCodeElementAvailable(ManifestItem manifestItem)
        {
            // Проверка, что все хранимые процедуры, указанные в EDW, присутствуют в базе
            SqlCommand loaderCommand = new SqlCommand("USP_REPLICATION_CODE_ELEMENT_AVAILABLE", ReplicationConnection.Connection);
            loaderCommand.CommandType = CommandType.StoredProcedure;
            loaderCommand.Parameters.Add("@TableName", SqlDbType.NVarChar, 500).Value = manifestItem.TableName;
            loaderCommand.Parameters.Add("@LoadDataProcName", SqlDbType.NVarChar, 500).Value = manifestItem.LoadDataProcName;
            loaderCommand.Parameters.Add("@ImportProcName", SqlDbType.NVarChar, 500).Value = manifestItem.ImportProcName;
            // The procedure reports availability through its return value, which is read after
            // ExecuteNonQuery; only 1 counts as available.
            loaderCommand.Parameters.Add(new SqlParameter("@ReturnVal", SqlDbType.Int) { Direction = ParameterDirection.ReturnValue });
            loaderCommand.ExecuteNonQuery();
            int result = Utils.GetInt(loaderCommand.Parameters["@ReturnVal"].Value);
            return result == 1;
        }

        /// <summary>
        /// Можно ли импортировать сущности переданного менифеста
        /// </summary>
        public bool IsCanImport(EReplicationModel model, REPLICATION_CONFIG rcFrom, REPLICATION_CONFIG rcNetwork, ManifestItem manifestItem, Guid sessionId)
        {
            // rcNetwork wins over rcFrom when both are given.
            replicationConfig = rcNetwork ?? rcFrom;
            if (replicationConfig == null)
            {
                ReplicationUtils.WriteLog("Не найдена настройка репликации для контрагента");
                return false;
            }
            // The cache key is only the table name, so a later manifest item for the same table
            // gets the first answer even if it names other procedures.
            if (IsCanImportCache.ContainsKey(manifestItem.TableName) == false)
            {
                bool isAvailable = IsReplicationCodeElementAvailable(manifestItem);
                IsCanImportCache[manifestItem.TableName] = isAvailable;
            }
            return IsCanImportCache[manifestItem.TableName];
        }

        /// <summary>
        /// Можно ли импортировать сущность 
        /// </summary>
        /// <returns>
        /// true - есть документ, который разрешено импортировать
        /// false - нет документа, который разрешено импортировать
        /// </returns>
        public bool CanImport(REPLICATION_CONFIG rcFrom, REPLICATION_CONFIG rcNetwork, string childTableName, Guid sessionId)
        {
            replicationConfig = rcNetwork ?? rcFrom;
            if (replicationConfig == null)
            {
                ReplicationUtils.WriteLog("Не найдена настройка репликации для контрагента");
                return false;
            }
            // The tree is loaded once per instance and reused for later sessions until
            // ClearDocumentTree empties it. After a clear the list is null, so it is reloaded on
            // the next call.
            if (this.documentTree == null)
            {
                this.documentTree = LoadTree(sessionId);
            }
            // Collects the tables marked IMPORT in the configuration, keyed by TABLE_NAME; for a
            // repeated name the last entry is kept.
            Dictionary<string, REPLICATION_CONFIG_TABLE> importDocDict = new Dictionary<string, REPLICATION_CONFIG_TABLE>();
            foreach (REPLICATION_CONFIG_TABLE table in replicationConfig.Elements)
            {
                if (table.IMPORT)
                {
                    importDocDict[table.TABLE_NAME] = table;
                }
            }
            // Uses the same UtilsEx.Key that the Table_name setter applies, so the comparison
            // below matches the stored names.
            childTableName = UtilsEx.Key(childTableName);
            // Keyed by Key2, so rows with the same row and parent ids are kept once.
            Dictionary<string, IMPORT_TABLE_ITEM> childNodes = new Dictionary<string, IMPORT_TABLE_ITEM>();
            foreach (IMPORT_TABLE_ITEM note in documentTree)
            {
                if (childTableName == note.Table_name)
                {
                    childNodes[note.Key2] = note;
                }
            }
            int i;
            // Each pass checks whether the current level holds an importable table, then replaces
            // the level with its parents. Example: row A of the child table has parent B, whose
            // parent C is marked IMPORT. Pass 0 checks {A}, pass 1 checks {B}, and pass 2 finds C
            // and returns true. If no parents are found, the level is empty and the method returns
            // false.
            for (i = 0; i < 32; i++)
            {
                if (childNodes.Count == 0)
                {
                    return false;
                }
                if (ContainRootDocument(childNodes, importDocDict))
                {
                    return true;
                }
                childNodes = NextLevel(childNodes);
            }
            // Reached only after all 32 passes, because every earlier exit returns; the log then
            // shows that the depth limit ended the walk.
            if (i >= 32)
            {
                ReplicationUtils.WriteLog(String.Format("Достигнут максимальный уровень вложенности дерева: {0}", 32));
            }
            return false;
        }

        /// <summary>
        /// Получает верхний уровень дерева относительно переданных нод
        /// </summary>
        /// <param name="childNodes">Дочерние ноды</param>
        /// <returns>Верхний уровень относительно childNodes</returns>
        public Dictionary<string, IMPORT_TABLE_ITEM> NextLevel(Dictionary<string, IMPORT_TABLE_ITEM> childNodes)
        {
            // For each node, scans the whole of documentTree for rows whose Id_row equals the
            // node's Id_parent. Children that share a parent therefore collapse into one entry by
            // Key2. documentTree must already be loaded, as CanImport does, before this is called.
            Dictionary<string, IMPORT_TABLE_ITEM> nextLevel = new Dictionary<string, IMPORT_TABLE_ITEM>();
            foreach (IMPORT_TABLE_ITEM child in childNodes.Values)
            {
                foreach (IMPORT_TABLE_ITEM note in documentTree)
                {
                    if (note.Id_row == child.Id_parent)
                    {
                        nextLevel[note.Key2] = note;
                    }
                }
            }
            return nextLevel;
        }

        /// <summary>
        /// Определяет является ли хоть одна сущность импортируемым документом
        /// </summary>
        public bool ContainRootDocument(Dictionary<string, IMPORT_TABLE_ITEM> childNodes, Dictionary<string, REPLICATION_CONFIG_TABLE> importDoc)
        {
            foreach (IMPORT_TABLE_ITEM importTableItem in childNodes.Values)
            {
                // Table_name is already normalized by its setter, so Key is applied again here;
                // the method returns on the first match.
                string key = UtilsEx.Key(importTableItem.Table_name);
                if (importDoc.ContainsKey(key))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Является ли текущая сущность импортируемым документом
        /// </summary>
        public bool CanUpdate(Guid idSession, string tableName)
        {
            // Asks the database scalar function FN_REPLICATION_CAN_UPDATE_ROW for the session and
            // table. A null tableName is sent as an empty string, and the scalar result is
            // converted with Utils.GetBool.
            SqlCommand sqlCommand = new SqlCommand("SELECT DBO.FN_REPLICATION_CAN_UPDATE_ROW(@ID_SESSION, @TABLE_NAME)", ReplicationConnection.Connection);
            sqlCommand.Parameters.Add("@ID_SESSION", SqlDbType.UniqueIdentifier).Value = idSession;
            sqlCommand.Parameters.Add("@TABLE_NAME", SqlDbType.NVarChar).Value = tableName ?? String.Empty;
            object val = sqlCommand.ExecuteScalar();
            return Utils.GetBool(val);
        }
    }
}
