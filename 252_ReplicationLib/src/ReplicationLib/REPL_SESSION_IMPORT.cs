/*
 * Fills an import-session SQL template by replacing its marker comments with script text collected
 * from the replication configuration. Execute walks the active documents to gather their pre-,
 * post- and document-summary scripts. Where a document has an identity column, nested-object
 * optimisation and a replacement-reference table, it also adds an INSERT that fills that table's
 * REPL_<table>$MAP from #REPL_NESTED_OBJECT_IDENTITY_MAP. It then walks the import tables for two
 * kinds of map cleanup, built by DeleteIdentityMap and ClearIdentityMap, and adds temporary-object
 * script generated from the configuration file named by AppConfig.ConfigFile. CreateIdentityMap
 * and CreateIdentityMapAllTables produce the DDL for those map tables, and every map script is
 * skipped for tables without CreateReplaceRefTable.
 */
using System.Text;

namespace ReplicationLib
{
    /// <summary>
    /// формирует скрипт для импорта данных из сессии
    /// </summary>
    public class REPL_SESSION_IMPORT
    {
        /// <summary>
        /// Заполнение шаблона.
        /// </summary>
        /// <param name="cfg">Конфигурация.</param>
        /// <param name="template">Заготовка шаблона.</param>
        public string Execute(RepConfig cfg, string template)
        {
            // One buffer per template marker; within each buffer, text follows the order of the
            // active documents or import tables.
            StringBuilder templatePreScript = new StringBuilder();
            StringBuilder templatePostScript = new StringBuilder();
            StringBuilder templateClearIdentityMap = new StringBuilder();
            StringBuilder templateRecalcDocSum = new StringBuilder();
            StringBuilder templateFillIdentityMap = new StringBuilder();
            StringBuilder templateClearIdentityMapBeforeClearMap = new StringBuilder();
            StringBuilder createTempTablesTemplate = new StringBuilder();

            RepTable tab;
            foreach (RepDocument rDoc in cfg.DocumentsListActive())
            {
                // The table is found through the document's parents by the document's table name,
                // and it is read only by the map-fill condition below.
                tab = rDoc.Parent.Parent.RepTableByName(rDoc.TableName);

                if (!string.IsNullOrEmpty(rDoc.ScriptPreSessionImport))
                {
                    // Each script ends with CRLF so the next one starts on a new line.
                    templatePreScript.Append(rDoc.ScriptPreSessionImport + "\r\n");
                }
                if (!string.IsNullOrEmpty(rDoc.ScriptPostSessionImport))
                {
                    templatePostScript.Append(rDoc.ScriptPostSessionImport + "\r\n");
                }
                if (!string.IsNullOrEmpty(rDoc.ScriptPostSessionRecalcDocSum))
                {
                    // Summary recalculation scripts are indented by four spaces and followed by a
                    // blank line.
                    templateRecalcDocSum.AppendFormat("    {0}\r\n\r\n", rDoc.ScriptPostSessionRecalcDocSum);
                }
                // наполним временную таблицу, описывающую соответствие новых/старых ссылочных полей documents
                if (!string.IsNullOrEmpty(rDoc.IdentityColumn) && rDoc.OptimizeNestedObjectExport && tab.CreateReplaceRefTable)
                {
                    // Arguments are {0} local identity column, {1} table name, {2} global key
                    // column and {3} table number. Each local row whose global key matches a
                    // nested-object entry of this table number gets a map row pairing its local
                    // identity with the remote side's ID_ROW_LOCAL. The row is tagged with
                    // @ID_REPLICATION_SESSION_PARAM, which the template must declare.
                    templateFillIdentityMap.AppendFormat(@"
    INSERT DBO.REPL_{1}$MAP (ID_ROW_LOCAL, ID_ROW_REMOTE, ID_REPLICATION_SESSION)
    SELECT LOC.{0}, REM.ID_ROW_LOCAL, @ID_REPLICATION_SESSION_PARAM
    FROM {1} LOC
	    INNER JOIN #REPL_NESTED_OBJECT_IDENTITY_MAP REM ON LOC.{2} = REM.ID_ROW_GLOBAL
		    AND REM.ID_TABLE = {3}
    ", rDoc.IdentityColumn, rDoc.TableName, rDoc.PrimaryKeyGlobal, rDoc.TableNumber);
                }
            }
            RepTable _tab;
            string _delScript;
            // подготовим скрипт для удаления импортных соответствий key_local - key_global
            foreach (RepConfigTableImport _tabCfg in cfg.ImportTables)
            {
                _tab = cfg.Parent.RepTableByName(_tabCfg.TableName);
                // Empty results, returned for tables without a replacement-reference table, are
                // skipped so no blank lines are added.
                _delScript = DeleteIdentityMap(_tab);
                if (!string.IsNullOrEmpty(_delScript))
                {
                    templateClearIdentityMap.AppendLine(_delScript);
                }
                // Same rule as above: only tables with a replacement-reference table contribute
                // stale-map cleanup.
                string clearimBeforeMap = ClearIdentityMap(_tab);
                if (!string.IsNullOrEmpty(clearimBeforeMap))
                {
                    templateClearIdentityMapBeforeClearMap.AppendLine(clearimBeforeMap);
                }
            }

            // The system configuration is loaded again from the file rather than taken from cfg,
            // and ScriptGenerate writes the temporary-object script into its buffer.
            RepConfiguration_BL bL = new RepConfiguration_BL(AppConfig.ConfigFile);
            RepConfiguration cfgSys = bL.Load();
            ScriptGenerate genScript = new ScriptGenerate(cfgSys);
            genScript.GeneratePreImportScript(createTempTablesTemplate, cfgSys, true);

            // Replace changes every occurrence of a marker. A marker with no collected text is
            // removed, and a marker missing from the template leaves the template unchanged.
            template = template.Replace("/*TEMPLATE_SCRIPT_BEGIN*/", templatePreScript.ToString());
            template = template.Replace("/*TEMPLATE_SCRIPT_POST*/", templatePostScript.ToString());
            template = template.Replace("/*TEMPLATE_RECALC_DOC_SUMMARY*/", templateRecalcDocSum.ToString());
            template = template.Replace("/*TEMPLATE_SCRIPT_CLEAR_MAP*/", templateClearIdentityMap.ToString());
            template = template.Replace("/*TEMPLATE_SCRIPT_FILL_MAP*/", templateFillIdentityMap.ToString());
            template = template.Replace("/*TEMPLATE_SCRIPT_IDENTITY_MAP_CLEAR*/", templateClearIdentityMapBeforeClearMap.ToString());
            template = template.Replace("/*IMPORT_CREATE_TEMP_OBJECTS_TEMPLATE*/", createTempTablesTemplate.ToString());

            return template;
        }

        /// <summary>
        /// скрипт, создающий таблицу соответствий ID_ROW_REMOTE - ID_ROW_LOCAL
        /// </summary>
        /// <param name="sb">буфер для записи</param>
        /// <param name="tab">таблица, для которой выпускается скрипт</param>
        public void CreateIdentityMap(StringBuilder sb, RepTable tab)
        {
            // Tables without a replacement-reference table get no map, and nothing is appended.
            if (tab.CreateReplaceRefTable == false)
                return; // нет необходимости в создании
            RepTableField tabPK = tab.GetRepTableField(tab.PrimaryKeyLocal);
            // Map ID columns take the SQL type of the local primary key. Each step is guarded so
            // the script can be rerun: the table is created only if absent, an existing
            // non-clustered index (INDID != 1) of that name is dropped, and the clustered index on
            // (ID_ROW_REMOTE, ID_REPLICATION_SESSION) is created if missing. GO ends each batch.
            sb.AppendFormat(@"IF OBJECT_ID('DBO.REPL_{0}$MAP') IS NULL
    CREATE TABLE DBO.REPL_{0}$MAP ([ID_ROW_LOCAL] {1}, [ID_ROW_REMOTE] {1}, ID_REPLICATION_SESSION UNIQUEIDENTIFIER)
GO
IF EXISTS(SELECT * FROM DBO.SYSINDEXES WHERE NAME = 'IX_REPL_{0}$MAP$ID_ROW_REMOTE$ID_REPLICATION_SESSION' AND INDID != 1)
    DROP INDEX DBO.REPL_{0}$MAP.IX_REPL_{0}$MAP$ID_ROW_REMOTE$ID_REPLICATION_SESSION
GO
IF NOT EXISTS(SELECT * FROM DBO.SYSINDEXES WHERE NAME = 'IX_REPL_{0}$MAP$ID_ROW_REMOTE$ID_REPLICATION_SESSION')
    CREATE CLUSTERED INDEX IX_REPL_{0}$MAP$ID_ROW_REMOTE$ID_REPLICATION_SESSION ON DBO.REPL_{0}$MAP(ID_ROW_REMOTE, ID_REPLICATION_SESSION)
GO
"
               , tab.TableName, tabPK.SqlType());
        }

        /// <summary>
        /// сформировать для всех таблиц требуемого типа скрипт для создания карт соответствияID_ROW_REMOTE - ID_ROW_LOCAL
        /// </summary>
        public string CreateIdentityMapAllTables(RepConfig cfg)
        {
            StringBuilder sb = new StringBuilder();
            RepTable _tab;
            foreach (RepConfigTableImport _tabCfg in cfg.ImportTables)
            {
                _tab = cfg.Parent.RepTableByName(_tabCfg.TableName);
                if (_tab.CreateReplaceRefTable)
                {
                    // A blank line separates consecutive table blocks.
                    sb.AppendLine();
                    CreateIdentityMap(sb, _tab);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// удаляет соответствия для таблиц данной репликации
        /// </summary>
        /// <param name="repTable">таблица</param>
        public string DeleteIdentityMap(RepTable repTable)
        {
            if (repTable.CreateReplaceRefTable == false)
                return string.Empty;
            string tableName = repTable.Name;
            // Removes only the current session's map rows; @ID_REPLICATION_SESSION must be
            // declared wherever this text is placed.
            return string.Format("DELETE DBO.REPL_{0}$MAP WHERE ID_REPLICATION_SESSION = @ID_REPLICATION_SESSION", tableName);
        }

        /// <summary>
        /// удаляет соответствия для таблиц данной репликации
        /// </summary>
        /// <param name="repTable">таблица</param>
        string ClearIdentityMap(RepTable repTable)
        {
            if (repTable.CreateReplaceRefTable == false)
                return string.Empty;
            string tableName = repTable.Name;
            // The first DELETE drops map rows whose session no longer appears in
            // REPLICATION_SESSION. The second drops rows of sessions recorded as completed imports
            // (DIRECTION 'IMP', SESSION_STATE 'IMP_OK'). Rows of other sessions stay, and NOLOCK
            // reads the session table without shared locks.
            string sql = string.Format(@"
DELETE T FROM REPL_{0}$MAP T
WHERE NOT EXISTS (SELECT * FROM REPLICATION_SESSION RS (NOLOCK) WHERE T.ID_REPLICATION_SESSION = RS.ID_REPLICATION_SESSION)
DELETE T FROM REPL_{0}$MAP T
WHERE EXISTS (SELECT * FROM REPLICATION_SESSION RS (NOLOCK)
	WHERE T.ID_REPLICATION_SESSION = RS.ID_REPLICATION_SESSION AND RS.DIRECTION = 'IMP' AND RS.SESSION_STATE = 'IMP_OK')", tableName);
            return sql;
        }
    }
}
