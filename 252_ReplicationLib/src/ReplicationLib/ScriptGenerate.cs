using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using ralraRex.MetaData.Core;
using System.Diagnostics;
using ReplicationLib.SqlScript;


namespace ReplicationLib
{
    /// <summary>
    /// Генератор скриптов
    /// </summary>
    public class ScriptGenerate
    {

        /// <summary>
        /// Configuration given to the constructor. Only REPLICATION_TABLE reads it; every other
        /// method takes its configuration as a parameter, and several of those parameters are also
        /// named conf and hide this field.
        /// </summary>
        private RepConfiguration conf;
        
        /// <summary>
        /// Stores the reference as given without a null check; a null value only causes an error
        /// later, when REPLICATION_TABLE dereferences it.
        /// </summary>
        public ScriptGenerate(RepConfiguration _conf)
        {
            this.conf = _conf;
        }

        /// <summary>
        /// Emits two views from ExportObjectOrder. The first has one row per document, numbered by
        /// its position. The second keeps only documents whose table appears in the optimisation
        /// list and numbers them separately. Example: for documents A, B, C where only B and C are
        /// optimised, the first view gets OrderBy 1, 2, 3 and the second gets B=1 and C=2.
        /// </summary>
        public string MV_REPLICATION_PREPARE_OBJECT(RepConfig aRepConfig)
        {
            // Membership is later tested with List.Contains, so a table matches only when the
            // RepTable returned by RepTableByName is equal, by reference unless Equals is
            // overridden, to an element of this list.
            List<RepTable> tabOptimisation = aRepConfig.ExportOptimisationTables();
            
            StringBuilder sb = new StringBuilder();
            StringBuilder sb_inherit = new StringBuilder();
            // i and j are 1-based counters for the two views. Each serves both as the OrderBy
            // value and as the first-row test that keeps UNION ALL strictly between rows.
            int i = 0;
            int j = 0;

            foreach (RepDocument doc in aRepConfig.ExportObjectOrder)
            {
                // The table is resolved through the document's grandparent so it can be compared
                // against the optimisation list below.
                RepTable t = doc.Parent.Parent.RepTableByName(doc.TableName, true);
                
                i++;
                
                // IsScriptPrepareRootElement only records whether the document has a non-empty
                // ScriptPrepareRootElement (1) or not (0); the script text itself is not emitted.
                // The table name is placed between single quotes exactly as it is stored.
                string s = string.Format(@"SELECT [ID_TABLE]={0}, [TABLE_NAME]='{1}', [IsScriptPrepareRootElement] = {2}, [OrderBy] = {3} ", doc.TableNumber, doc.TableName, string.IsNullOrEmpty(doc.ScriptPrepareRootElement) ? 0 : 1, i);

                // No UNION ALL goes before the first row, so the first SELECT follows the view's
                // AS directly.
                if (i > 1)
                    sb.AppendLine("UNION ALL");

                sb.AppendLine(s);
                
                // Numbering in the second view advances only for optimised tables, so its OrderBy
                // values have no gaps even when the first view's values do.
                if (tabOptimisation.Contains(t))
                {
                    j++;

                    string s_ = string.Format(@"SELECT [ID_TABLE]={0}, [TABLE_NAME]='{1}', [OrderBy] = {2} ", doc.TableNumber, doc.TableName, j);

                    if (j > 1)
                        sb_inherit.AppendLine("UNION ALL");

                    sb_inherit.AppendLine(s_);
                }
            }

            StringBuilder sb_result = new StringBuilder();
            // Sections are separated by ASCII banner comments so the output can be read as one
            // script.
            sb_result.AppendLine(@"---------------------------------------------------------------------------------------------------
-- View список и порядок запуска REPL_XXX_PREPARE_OBJECT
---------------------------------------------------------------------------------------------------
");

            // The view is first created as a one-column stub if it is missing, so the ALTER VIEW
            // below always has something to alter. The GO before ALTER VIEW is needed because SQL
            // Server requires ALTER VIEW to be the first statement in its batch.
            sb_result.AppendLine(@"IF OBJECT_ID('DBO.MV_REPLICATION_TABLE_PREPARE_OBJECT') IS NULL 
EXEC('CREATE VIEW DBO.MV_REPLICATION_TABLE_PREPARE_OBJECT AS SELECT 1 AS COL1') 
GO 
GRANT SELECT ON DBO.MV_REPLICATION_TABLE_PREPARE_OBJECT TO PUBLIC 
GO 
ALTER VIEW DBO.MV_REPLICATION_TABLE_PREPARE_OBJECT 
AS ");

            // When ExportObjectOrder yields no documents, nothing follows AS in this view.
            sb_result.AppendLine(sb.ToString());
            // GO closes the ALTER VIEW batch before the second view's existence check starts.
            sb_result.AppendLine("GO\r\n\r\n");

            sb_result.AppendLine(@"---------------------------------------------------------------------------------------------------
-- View список и порядок запуска REPL_XXX_PREPARE_OBJECT_INHERIT
---------------------------------------------------------------------------------------------------
");

            sb_result.AppendLine(@"IF OBJECT_ID('DBO.MV_REPLICATION_TABLE_PREPARE_OBJECT_INHERIT') IS NULL 
EXEC('CREATE VIEW DBO.MV_REPLICATION_TABLE_PREPARE_OBJECT_INHERIT AS SELECT 1 AS COL1') 
GO 
GRANT SELECT ON DBO.MV_REPLICATION_TABLE_PREPARE_OBJECT_INHERIT TO PUBLIC 
GO 
ALTER VIEW DBO.MV_REPLICATION_TABLE_PREPARE_OBJECT_INHERIT 
AS ");

            // Likewise, nothing follows AS in this view when no document's table is in the
            // optimisation list.
            sb_result.AppendLine(sb_inherit.ToString());
            sb_result.AppendLine("GO\r\n\r\n");

            return sb_result.ToString();
        }

        /// <summary>
        /// Emits MV_REPLICATION_DOCUMENT_TYPE with one row per active document, with its flags cast
        /// to BIT. It then appends three run-time steps: a duplicate-ID_TABLE check, a check that
        /// the ID_REPLICATION_NETWORK column exists, and two filtered views that select from this
        /// view. The filtered views depend on MV_REPLICATION_DOCUMENT_TYPE, which is why they come
        /// last.
        /// </summary>
        public string MV_REPLICATION_DOCUMENT_TYPE(RepConfig cfg)
        {
            StringBuilder sb = new StringBuilder();
            // Here GRANT shares a batch with the stub creation; the view exists by the time GRANT
            // runs because the EXEC has already completed.
            sb.Append(@"IF OBJECT_ID('DBO.MV_REPLICATION_DOCUMENT_TYPE') IS NULL EXEC('CREATE VIEW DBO.MV_REPLICATION_DOCUMENT_TYPE AS SELECT 1 AS COL1')
GRANT SELECT ON DBO.MV_REPLICATION_DOCUMENT_TYPE TO PUBLIC
GO
ALTER VIEW DBO.MV_REPLICATION_DOCUMENT_TYPE
AS 
");
            int i = 0;
            // These hold the text "1" or "0" that goes into CAST(... AS BIT). Both are set on
            // every iteration, so no value carries over from the previous document.
            string ForPreparedReplType = null;
            string ForManualExport = null;
            foreach (RepDocument doc in cfg.DocumentsListActive())
            {
                // The post-increment compares before adding, so the first document sees 0 and gets
                // no UNION ALL; every later document gets one before its SELECT.
                if (i++ > 0) sb.AppendLine("UNION ALL");

                if (doc.ForPreparedReplType)
                {
                    ForPreparedReplType = "1";
                }
                else
                {
                    ForPreparedReplType = "0";
                }
                
                if (doc.ForManualExport)
                {
                    ForManualExport = "1";
                }
                else
                {
                    ForManualExport = "0";
                }

                // The template never uses placeholder {3}. CLASS_NAME is written as a literal
                // NULL, and the null argument only keeps arguments 4 to 12 at their indexes.
                // CODE_OP is quoted when TableCodeOp is set and is otherwise the keyword NULL.
                // Example: "X1" gives CAST('X1' AS VARCHAR(32)), and an empty value gives
                // CAST(NULL AS VARCHAR(32)).
                sb.AppendFormat(@"SELECT 
    ID_TABLE = CAST({0} AS INT), TABLE_NAME = CAST('{1}' AS VARCHAR(100)), 
    DOC_NAME = CAST('{2}' AS VARCHAR(100)), CLASS_NAME = CAST(NULL AS VARCHAR(200)), 
    REPLICATION_MODEL = CAST('{4}' AS VARCHAR(50)),
    FOR_PREPARED_REPL_TYPE = CAST({5} AS BIT),
    FOR_MANUAL_EXPORT = CAST({6} AS BIT),
    OWNER_TRANSFER = CAST({7} AS BIT),
    CODE_OP = CAST({8} AS VARCHAR(32)),
    IS_VISIBLE_IN_REPL_CONFIG_FORM = CAST({9} AS BIT),
    OPTIMIZE_NESTED_OBJECT_EXPORT = CAST({10} AS BIT),
    IS_SNAPSHOT = CAST({11} AS BIT),
    IS_REPLICATION_NETWORK = CAST({12} AS BIT)
"
                    , doc.TableNumber
                    , doc.TableName
                    , doc.TableComment
                    , null
                    , doc.ReplicationModel
                    , ForPreparedReplType
                    , ForManualExport
                    , doc.EnableOwnerTransfer ? 1 : 0
                    , string.IsNullOrEmpty(doc.TableCodeOp) ? "NULL" : ("'" + doc.TableCodeOp + "'")
                    , doc.IsVisibleInReplConfigForm ? 1 : 0
                    , doc.OptimizeNestedObjectExport ? 1 : 0
                    , doc.IsTableUsedInSnapshot ? 1 : 0
                    , doc.IsReplicationNetwork ? 1 : 0
                    );

            }
            // GO ends the ALTER VIEW batch, so the checks below query the new definition.
            sb.AppendLine("GO");

            // If two active documents share a TableNumber, grouping by ID_TABLE finds a count
            // above 1 and RAISERROR is raised at severity 18 while the script runs.
            sb.AppendLine(@"
---------------------------------------------------------------------------------------------------
-- проверка на стадии запуска скрипта
---------------------------------------------------------------------------------------------------
if EXISTS( 
    select ID_TABLE, c=count(*) 
        from MV_REPLICATION_DOCUMENT_TYPE 
        group by ID_TABLE
        having count(*)>1 )    
BEGIN
    RAISERROR('ОШИБКА: в MV_REPLICATION_DOCUMENT_TYPE есть дубли ID_TABLE',18,1)
END         ");
            
            sb.AppendLine("GO");
            
            // For each row flagged is_replication_network, a test statement is stored in #testCode
            // and the statements are executed one at a time. SELECT TOP 0 returns no rows, so NOT
            // EXISTS is true and the statement prints an OK line when the column exists. If the
            // column is missing, the statement fails to compile, and the CATCH block raises the
            // error message together with the failing statement, then leaves the loop. Each row is
            // deleted before it runs, so the loop always moves to the next statement.
            sb.AppendLine(@"
---------------------------------------------------------------------------------------------------
-- Код проверки наличия поля ID_REPLICATION_NETWORK В таблицах, для которых выставлен Атрибут 
-- IS_REPLICATION_NETWORK=1 в MV_REPLICATION_DOCUMENT_TYPE
---------------------------------------------------------------------------------------------------
set nocount on 
if object_id('tempdb..#testCode') is not null drop table #testCode
select 
    id = row_number() over (order by tab.id_table),            
    code = 'IF NOT EXISTS(SELECT TOP 0 ID_REPLICATION_NETWORK FROM '+tab.TABLE_NAME+') PRINT '''+tab.TABLE_NAME+' has ID_REPLICATION_NETWORK = OK'' '+char(10)
    into #testCode
    from MV_REPLICATION_DOCUMENT_TYPE tab
    where tab.is_replication_network = 1
    
declare @SQL nvarchar(max)
while exists(select * from #testCode where code is not null)
begin
    begin try
        set @SQL = (select top 1 code from #testCode where code is not null order by id)
        if @SQL is null break
        delete from #testCode where code = @SQL
        exec(@SQL)
    end try
    begin catch
        declare @Msg varchar(max)
        set @Msg = 'ОШИБКА:'+char(10)+ERROR_MESSAGE()+char(10)+'ПРИ ЗАПУСКЕ СКРИПТА: '+char(10)+@SQL
        RAISERROR(@Msg,18,1)
        break
    end catch
end
            ");

            sb.AppendLine("GO");

            // Both derived views filter on FOR_PREPARED_REPL_TYPE = 1. They differ only in their
            // column list: all columns in the first, ID_TABLE alone in the second.
            sb.Append(@"
-------------------------------------------------------------------------------
IF (OBJECT_ID('DBO.MV_REPL_DOCUMENT_PREPARED_REPL_TYPE') IS NULL) 
	EXEC('CREATE VIEW DBO.MV_REPL_DOCUMENT_PREPARED_REPL_TYPE AS SELECT 1 AS COL')
GO
ALTER VIEW DBO.MV_REPL_DOCUMENT_PREPARED_REPL_TYPE
AS
SELECT * FROM MV_REPLICATION_DOCUMENT_TYPE
WHERE FOR_PREPARED_REPL_TYPE = 1
GO
GRANT SELECT ON DBO.MV_REPL_DOCUMENT_PREPARED_REPL_TYPE TO PUBLIC
GO
-------------------------------------------------------------------------------
IF (OBJECT_ID('DBO.MV_REPL_DOC_TABLE') IS NULL) 
	EXEC('CREATE VIEW DBO.MV_REPL_DOC_TABLE AS SELECT 1 AS ID_TABLE')
GO
ALTER VIEW DBO.MV_REPL_DOC_TABLE
AS
SELECT ID_TABLE FROM MV_REPLICATION_DOCUMENT_TYPE
WHERE FOR_PREPARED_REPL_TYPE = 1
GO
GRANT SELECT ON DBO.MV_REPL_DOC_TABLE TO PUBLIC
GO
");

            return sb.ToString();
        }

        /// <summary>
        /// Emits a view with one INT row per non-empty compatibility version. Each value is
        /// inserted unquoted into CAST(... AS INT), so it must be a numeric literal for the view to
        /// compile. Example: ["5", "", "7"] yields SELECT VERSION = CAST(5 AS INT) UNION ALL SELECT
        /// VERSION = CAST(7 AS INT).
        /// </summary>
        public string MV_REPLICATION_COMPATIBILITY_VERSION(RepConfig cfg)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@"IF OBJECT_ID('DBO.MV_REPLICATION_COMPATIBILITY_VERSION') IS NULL EXEC('CREATE VIEW DBO.MV_REPLICATION_COMPATIBILITY_VERSION AS SELECT 1 AS COL1')
GRANT SELECT ON DBO.MV_REPLICATION_COMPATIBILITY_VERSION TO PUBLIC
GO
ALTER VIEW DBO.MV_REPLICATION_COMPATIBILITY_VERSION
AS 
");
            int i = 0;
            foreach (string ver in cfg.CompatibilityReplVersions)
            {
                // Empty entries are skipped before the counter is touched, so they add neither a
                // row nor a UNION ALL.
                if (!string.IsNullOrEmpty(ver))
                {
                    if (i++ > 0)
                        sb.AppendLine("UNION ALL");

                    sb.AppendFormat("SELECT VERSION = CAST({0} AS INT)\r\n", ver);
                }
            }
            // When no non-empty version exists, nothing follows AS in this view.
            sb.AppendLine("GO");

            return sb.ToString();
        }

        /// <summary>
        /// Создание скрипта REPLICATION_TABLE
        /// </summary>
        /// <returns></returns>
        private string REPLICATION_TABLE()
        {
            // Rebuilds the REPLICATION_TABLE contents: the table is truncated, then one row per
            // table of the configuration given to the constructor is inserted, each in its own
            // batch. Every configuration's general script therefore receives the same table list.
            StringBuilder sb = new StringBuilder();
            sb.Append(@"TRUNCATE TABLE REPLICATION_TABLE
GO
");
            foreach (RepTable t in conf.RepTableList)
            {
                // ClassName is quoted when present and is otherwise the keyword NULL. Example:
                // table T with class C gives SELECT 'T', 'C', and T without a class gives SELECT
                // 'T', NULL.
                sb.AppendFormat(@"INSERT REPLICATION_TABLE (TABLE_NAME, CLASS_NAME)
SELECT '{0}', {1}
GO
", 
t.Name,
string.IsNullOrEmpty(t.ClassName) ? "NULL" : string.Format("'{0}'", t.ClassName)
);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Массив для передачи прав владельца на дочерние таблицы
        /// </summary>
        /// <param name="conf"></param>
        /// <returns></returns>
        public string MV_REPLICATION_TABLE_ROOT_DCT(RepConfig conf)
        {
            // Emits a view that pairs root tables with their child tables. It starts with a fixed
            // block of rows written directly in the text. It then adds, for each table of the
            // parent configuration flagged IsDctRootTable, a row pairing the root with itself,
            // followed by one row per export structure marked IsObjectMember. The parameter conf
            // hides the field of the same name.
            StringBuilder sb = new StringBuilder();
            // The fixed block ends with UNION ALL, so the view text forms a complete query only
            // when at least one table below is a root table.
            sb.Append(@"IF OBJECT_ID('DBO.MV_REPLICATION_TABLE_ROOT_DCT') IS NULL 
    EXEC('CREATE VIEW DBO.MV_REPLICATION_TABLE_ROOT_DCT AS 
SELECT CAST(NULL AS INT) AS ID_TABLE_ROOT, 
       CAST(NULL AS VARCHAR(100)) AS ROOT_TABLE, 
       CAST(NULL AS VARCHAR(100)) AS CHILD_TABLE')
GRANT SELECT ON DBO.MV_REPLICATION_TABLE_ROOT_DCT TO PUBLIC
GO
ALTER VIEW DBO.MV_REPLICATION_TABLE_ROOT_DCT
AS
SELECT CAST(106 AS INT) AS ID_TABLE_ROOT, 
    CAST('PRICING_PRICING_MODEL' AS VARCHAR(100)) AS ROOT_TABLE, 
    CAST('PRICING_ADPRICE_SCALE' AS VARCHAR(100)) AS CHILD_TABLE
UNION ALL
SELECT CAST(106 AS INT) AS ID_TABLE_ROOT, 
      CAST('PRICING_PRICING_MODEL' AS VARCHAR(100)) AS ROOT_TABLE, 
      CAST('PRICING_ADPRICE_SCALE_TYPE' AS VARCHAR(100)) AS CHILD_TABLE
UNION ALL
SELECT CAST(106 AS INT) AS ID_TABLE_ROOT, 
    CAST('PRICING_PRICING_MODEL' AS VARCHAR(100)) AS ROOT_TABLE, 
    CAST('PRICING_CONDITION' AS VARCHAR(100)) AS CHILD_TABLE
UNION ALL
SELECT CAST(106 AS INT) AS ID_TABLE_ROOT, 
      CAST('PRICING_PRICING_MODEL' AS VARCHAR(100)) AS ROOT_TABLE, 
      CAST('PRICING_CONDITION_PARAM' AS VARCHAR(100)) AS CHILD_TABLE
UNION ALL
SELECT CAST(106 AS INT) AS ID_TABLE_ROOT, 
    CAST('PRICING_PRICING_MODEL' AS VARCHAR(100)) AS ROOT_TABLE, 
    CAST('PRICING_EXTREME_ADPRICE_SCHEMA' AS VARCHAR(100)) AS CHILD_TABLE
UNION ALL
SELECT CAST(106 AS INT) AS ID_TABLE_ROOT, 
      CAST('PRICING_PRICING_MODEL' AS VARCHAR(100)) AS ROOT_TABLE, 
      CAST('PRICING_EXTREME_ADPRICE_SCHEMA_TYPE' AS VARCHAR(100)) AS CHILD_TABLE
UNION ALL
SELECT CAST(106 AS INT) AS ID_TABLE_ROOT, 
    CAST('PRICING_PRICING_MODEL' AS VARCHAR(100)) AS ROOT_TABLE, 
    CAST('PRICING_PRICE_CALC_ENTRY_FORMULA' AS VARCHAR(100)) AS CHILD_TABLE
UNION ALL
SELECT CAST(106 AS INT) AS ID_TABLE_ROOT, 
      CAST('PRICING_PRICING_MODEL' AS VARCHAR(100)) AS ROOT_TABLE, 
      CAST('PRICING_PRICE_CALC_SCHEMA' AS VARCHAR(100)) AS CHILD_TABLE
UNION ALL
SELECT CAST(106 AS INT) AS ID_TABLE_ROOT, 
    CAST('PRICING_PRICING_MODEL' AS VARCHAR(100)) AS ROOT_TABLE, 
    CAST('PRICING_PRICE_CALC_SCHEMA_TYPE' AS VARCHAR(100)) AS CHILD_TABLE
UNION ALL
SELECT CAST(106 AS INT) AS ID_TABLE_ROOT, 
      CAST('PRICING_PRICING_MODEL' AS VARCHAR(100)) AS ROOT_TABLE, 
      CAST('PRICING_ROUND_SCALE' AS VARCHAR(100)) AS CHILD_TABLE
UNION ALL
SELECT CAST(106 AS INT) AS ID_TABLE_ROOT, 
    CAST('PRICING_PRICING_MODEL' AS VARCHAR(100)) AS ROOT_TABLE, 
    CAST('PRICING_ROUND_SCHEMA' AS VARCHAR(100)) AS CHILD_TABLE
UNION ALL
");
            // The counter only controls separators between generated root blocks, because the
            // fixed block has already supplied the UNION ALL before the first one.
            int i = 0;
            // All tables of the parent configuration are scanned, but the ID_TABLE_ROOT value
            // comes from this configuration's document for the same table name.
            foreach (RepTable tab in conf.Parent.RepTableList)
            {
                if (tab.IsDctRootTable)
                {
                    if (i++ > 0)
                        sb.AppendLine("UNION ALL");

                    // The root is listed as its own child, so the root table itself appears in
                    // CHILD_TABLE as well.
                    sb.AppendFormat(@"SELECT CAST({0} AS INT) AS ID_TABLE_ROOT, 
    CAST('{1}' AS VARCHAR(100)) AS ROOT_TABLE, 
    CAST('{2}' AS VARCHAR(100)) AS CHILD_TABLE
"
, conf.RepDocumentByTableName(tab.TableName).TableNumber
, tab.TableName
, tab.TableName
);

                    // Example: root R with table number 10 and member structures X and Y produces
                    // the rows (10, R, R), (10, R, X) and (10, R, Y). Structures not marked
                    // IsObjectMember are left out.
                    foreach (RepTableExportStructure inst in tab.ExportTables)
                    {
                        if (inst.IsObjectMember)
                        {
                            // This UNION ALL is unconditional because a root row has always been
                            // written just before.
                            sb.AppendLine("UNION ALL");
                            sb.AppendFormat(@"SELECT CAST({0} AS INT) AS ID_TABLE_ROOT, 
      CAST('{1}' AS VARCHAR(100)) AS ROOT_TABLE, 
      CAST('{2}' AS VARCHAR(100)) AS CHILD_TABLE
"
, conf.RepDocumentByTableName(tab.TableName).TableNumber
, tab.TableName
, inst.TableNameLocal
);
                        }
                    }

                }
            }
            sb.AppendLine("GO");

            return sb.ToString();
        }

        /// <summary>
        /// Вывод списка таблиц и атрибутов, подлежащих обработке
        /// </summary>
        /// <param name="cfg"></param>
        public string MV_REPLICATION_DOCUMENT_WITH_ATTRIBUTE(RepConfig cfg)
        {
            // Follows the same pattern as MV_REPLICATION_DOCUMENT_TYPE but includes only active
            // documents with PrepareAttributeValues set, and uses narrower VARCHAR(50) columns.
            // The counter advances only for documents that are included, so skipped documents do
            // not add stray UNION ALL lines.
            StringBuilder sb = new StringBuilder();
            sb.Append(@"IF OBJECT_ID('DBO.MV_REPLICATION_DOCUMENT_WITH_ATTRIBUTE') IS NULL EXEC('CREATE VIEW DBO.MV_REPLICATION_DOCUMENT_WITH_ATTRIBUTE AS SELECT 1 AS COL1')
GRANT SELECT ON DBO.MV_REPLICATION_DOCUMENT_WITH_ATTRIBUTE TO PUBLIC
GO
ALTER VIEW DBO.MV_REPLICATION_DOCUMENT_WITH_ATTRIBUTE
AS 
");
            int i = 0;
            foreach (RepDocument doc in cfg.DocumentsListActive())
            {
                if (doc.PrepareAttributeValues)
                {
                    if (i++ > 0) sb.AppendLine("UNION ALL");

                    sb.AppendFormat(@"SELECT 
    ID_TABLE = CAST({0} AS INT), TABLE_NAME = CAST('{1}' AS VARCHAR(50)), 
    DOC_NAME = CAST('{2}' AS VARCHAR(50)),
    REPLICATION_MODEL = CAST('{3}' AS VARCHAR(50))
"
    , doc.TableNumber
    , doc.TableName
    , doc.TableComment
    , doc.ReplicationModel
    );

                }
            }
            // When no active document prepares attribute values, nothing follows AS in this view.
            sb.AppendLine("GO");

            return sb.ToString();
        }

        /// <summary>
        /// Установка конфигурации по умолчанию для генерации скрипта
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="repConfig"></param>
        public void GenerateGeneralReplScript(StringBuilder sb, RepConfig repConfig)
        {
            // Appends the complete script for one configuration to the caller's builder, in this
            // order: identity map tables, the pre script, REPLICATION_TABLE, the root/child view,
            // owner transfer objects, per-table export and import procedures, the configuration
            // views, session creation, prepared procedures and triggers, trigger drops, session
            // export and import, and fixed templates. QUOTED_IDENTIFIER is set first because SQL
            // Server stores that setting with each procedure, view and trigger created afterwards.
            sb.AppendLine("SET QUOTED_IDENTIFIER ON");
            sb.AppendLine("GO");

            sb.AppendLine(ScriptUtils.Comment());
            sb.AppendLine("-- " + repConfig.Name);
            sb.AppendLine(ScriptUtils.Comment());
            sb.AppendLine("GO");
            
            // Each section starts with a named delimiter line from
            // RepConfiguration.FileDelimiterInScript. The sections appear in the order they are
            // appended here.
            sb.AppendLine(RepConfiguration.FileDelimiterInScript("10020_MapTableCreate"));
            sb.AppendLine(@"------------------------------------------------------------");
            sb.AppendLine(@"-- Создание таблиц перекодировок для ссылок на столбцы IDENTITY");
            sb.AppendLine(@"------------------------------------------------------------");

            
            #region Создание таблиц перекодировок IDENTITY
            {
                // Identity map tables are created before any procedure is appended.
                REPL_SESSION_IMPORT sessionImport = new REPL_SESSION_IMPORT();
                string s = sessionImport.CreateIdentityMapAllTables(repConfig);
                sb.AppendLine(s);
                sb.AppendLine("GO");
            }
            #endregion

            #region Создание произвольного скрипта Pre
            {
                string buffer;
                sb.AppendLine(RepConfiguration.FileDelimiterInScript("10065_ADDITIONAL_SCRIPT_PRE"));
                // Any template file that cannot be found makes GetTemplateString throw, which
                // aborts the whole generation; no partial script is returned.
                buffer = GetTemplateString("ADDITIONAL_SCRIPT_PRE.TSQL");
                sb.AppendLine(buffer);
            }
            #endregion

            #region Создание списка таблиц REPLICATION_TABLE
            {
                sb.AppendLine(RepConfiguration.FileDelimiterInScript("10102_REPLICATION_TABLE"));
                // REPLICATION_TABLE reads the constructor's configuration, not repConfig.
                sb.Append(REPLICATION_TABLE());
                sb.AppendLine(ScriptUtils.Comment());
            }
            #endregion

            #region Создание массива MV_REPLICATION_TABLE_ROOT_DCT
            {
                sb.AppendLine(RepConfiguration.FileDelimiterInScript("10100_MV_REPLICATION_TABLE_ROOT_DCT"));
                sb.Append(MV_REPLICATION_TABLE_ROOT_DCT(repConfig));
                sb.AppendLine(ScriptUtils.Comment());
            }
            #endregion

            #region Создание процедур и таблиц для передачи владельца на объекты
            {
                // One owner-transfer generator per configuration supplies six consecutive pieces:
                // columns, per-object procedures, the general procedure, timeout reset, response
                // parsing, and the initial set-up for the center.
                REPL_OWNER_TRANS repOwnerTrans = new REPL_OWNER_TRANS(repConfig);
                sb.AppendLine(ScriptUtils.Comment());
                sb.AppendLine(RepConfiguration.FileDelimiterInScript("ПЕРЕДАЧА ПРАВ ВЛАДЕЛЬЦА (1)"));
                sb.AppendLine(ScriptUtils.Comment());
                
                sb.AppendLine("-- Колонки в таблицах для передачи прав владельца на объекты");
                sb.Append(repOwnerTrans.GenerateOtrColumns());

                sb.AppendLine("-- Процедуры передачи прав владельца на объекты");
                sb.Append(repOwnerTrans.GetObjectsProcedures());
                sb.AppendLine(ScriptUtils.Comment());

                sb.Append(repOwnerTrans.GetGeneralProcedure());
                sb.AppendLine(ScriptUtils.Comment());

                sb.AppendLine("-- Процедура сброса по таймауту состояния передачи прав");
                sb.Append(repOwnerTrans.GenerateOwnerTransBeginResetByTimeout());
                sb.AppendLine(ScriptUtils.Comment());

                sb.AppendLine("-- Процедура разборки ответки");
                sb.Append(repOwnerTrans.GenerateOwnerTransParseResponse());
                sb.AppendLine(ScriptUtils.Comment());

                sb.AppendLine("-- Процедура передачи прав владельца на объекты первоначальная для центра");
                sb.Append(repOwnerTrans.ReplOwnerSetOnStartCenter());
                sb.AppendLine(ScriptUtils.Comment());
            }
            #endregion

            #region Генерация скриптов по конфигурации
            {
                // The three import helpers are built around repConfig; the export helper takes
                // each table as a method argument instead.
                REPL_TABLE_IMPORT_TRANSFER repTableImportTransfer = new REPL_TABLE_IMPORT_TRANSFER(repConfig);
                REPL_TABLE_IMPORT_LOADDATA repTableImportLoadData = new REPL_TABLE_IMPORT_LOADDATA(repConfig);
                REPL_TABLE_IMPORT repTableImport = new REPL_TABLE_IMPORT(repConfig);
                REPL_TABLE_EXPORT repTableExport = new REPL_TABLE_EXPORT();
                sb.AppendLine(ScriptUtils.Comment());
                sb.AppendLine("-- Процедуры экспорта/импорта таблиц");
                sb.AppendLine(ScriptUtils.Comment());

                RepTable repTable;
                // Each import table is resolved by name in the parent configuration. Its export,
                // load-data, transfer and import procedures are then emitted in that order, so all
                // procedures for one table stay together.
                foreach (RepConfigTableImport repConfigTableImport in repConfig.ImportTables)
                {
                    repTable = repConfig.Parent.RepTableByName(repConfigTableImport.TableName);
                    
                    sb.AppendLine(RepConfiguration.FileDelimiterInScript(string.Format("10200_REPL_{0}_EXPORT", repTable.TableName)));
                    sb.Append(repTableExport.GeneralExport(repTable));
                    sb.AppendLine(ScriptUtils.Comment());
                    
                    sb.AppendLine(RepConfiguration.FileDelimiterInScript(string.Format("10200_REPL_IMPORT_LOADDATA_{0}", repTable.TableName)));
                    sb.Append(repTableImportLoadData.Execute(repTable));
                    sb.AppendLine(ScriptUtils.Comment());
                    sb.Append(repTableImportTransfer.Execute(repTable));
                    sb.AppendLine(ScriptUtils.Comment());
                    sb.AppendLine(RepConfiguration.FileDelimiterInScript(string.Format("10200_REPL_IMPORT_{0}", repTable.TableName)));
                    sb.Append(repTableImport.ImportProcedure(repTable));
                    sb.AppendLine(ScriptUtils.Comment());
                }

                sb.AppendLine(ScriptUtils.Comment());
                sb.AppendLine("-- Процедуры создания сессии репликации");
                sb.AppendLine(ScriptUtils.Comment());
                
                // The configuration views are appended only after every per-table procedure.
                sb.AppendLine(RepConfiguration.FileDelimiterInScript("10210_MV_REPLICATION_PREPARE_OBJECT"));
                sb.Append(MV_REPLICATION_PREPARE_OBJECT(repConfig));
                sb.AppendLine(ScriptUtils.Comment());

                sb.AppendLine(RepConfiguration.FileDelimiterInScript("10210_MV_REPLICATION_DOCUMENT_TYPE"));
                sb.Append(MV_REPLICATION_DOCUMENT_TYPE(repConfig));
                sb.AppendLine(ScriptUtils.Comment());

                sb.AppendLine(RepConfiguration.FileDelimiterInScript( "10220_MV_REPLICATION_DOCUMENT_WITH_ATTRIBUTE"));
                sb.Append(MV_REPLICATION_DOCUMENT_WITH_ATTRIBUTE(repConfig));
                sb.AppendLine(ScriptUtils.Comment());

                sb.AppendLine(RepConfiguration.FileDelimiterInScript("10230_MV_REPLICATION_COMPATIBILITY_VERSION"));
                sb.Append(MV_REPLICATION_COMPATIBILITY_VERSION(repConfig));
                sb.AppendLine(ScriptUtils.Comment());

                #region Процедура подготовки сессии репликации REPL_SESSION_CREATE
                // The session-creation template is read once, and its clean-up placeholder is
                // filled before REPL_SESSION_CREATE processes it.
                string REPL_SESSION_CREATE_TEMPLATE = GetTemplateString("TEMPLATE_SESSION_CREATE.TSQL");
                {
                    /*	---------------------------------------------------------------------------------------------------
                        -- 10210_REPL_SESSION_CREATE
                        ---------------------------------------------------------------------------------------------------
                        */
                    {
                        // Each active document with a global key column adds a DELETE. It removes
                        // REPLICATION_LOG_ADD rows for that document's ID_TABLE whose
                        // ID_ROW_GLOBAL no longer matches any row of the document's table.
                        // Example: number 7, table DOCS and key ID_DOC_GLOBAL give WHERE
                        // RLA.ID_TABLE = 7 AND NOT EXISTS(SELECT * FROM DOCS T WHERE
                        // RLA.ID_ROW_GLOBAL = T.ID_DOC_GLOBAL). Documents without PrimaryKeyGlobal
                        // add nothing.
                        StringBuilder sbTemplateClearReplicationLogAdd = new StringBuilder();
                        foreach (RepDocument doc in repConfig.DocumentsListActive())
                        {
                            // удаление ссылок на документы, которых больше нет
                            if (!string.IsNullOrEmpty(doc.PrimaryKeyGlobal))
                                sbTemplateClearReplicationLogAdd.AppendFormat(@"
DELETE RLA
FROM REPLICATION_LOG_ADD RLA
WHERE RLA.ID_TABLE = {0}
	AND NOT EXISTS(SELECT * FROM {1} T WHERE RLA.ID_ROW_GLOBAL = T.{2})
"
, doc.TableNumber
, doc.TableName
, doc.PrimaryKeyGlobal
);
                        }
                        // string.Replace substitutes every occurrence. If the template lacks the
                        // placeholder, the generated DELETEs simply do not appear.
                        REPL_SESSION_CREATE_TEMPLATE = REPL_SESSION_CREATE_TEMPLATE.Replace("/*TEMPLATE_CLEAR_REPLICATION_LOG_ADD*/", sbTemplateClearReplicationLogAdd.ToString());

                        REPL_SESSION_CREATE repSessionCreate = new REPL_SESSION_CREATE();
                        sb.AppendLine(repSessionCreate.Execute(repConfig, REPL_SESSION_CREATE_TEMPLATE));
                        sb.AppendLine(ScriptUtils.Comment());
                    }
                }
                #endregion


                #region Процедуры специализированной подготовки объектов репликации REPL_SET_PREPARED_XXX и триггеры для кэширования
                sb.AppendLine("-- Процедуры подготовки элементов для репликации");
                {
                    // Set-prepared procedures are generated only for active documents with
                    // GenTrigger set, the same condition used for the triggers further down.
                    ScriptSetPreparedProcedures scriptProc = new ScriptSetPreparedProcedures();
                    foreach (RepDocument doc in repConfig.DocumentsListActive())
                    {
                        if (doc.GenTrigger)
                        {
                            sb.AppendLine(ScriptUtils.Comment());
                            sb.AppendLine(RepConfiguration.FileDelimiterInScript(string.Format(@"REPL_SET_PREPARED_{0}", doc.TableName)));
                            sb.AppendLine(ScriptUtils.Comment());
                            sb.Append(scriptProc.Execute(doc));
                        }
                    }
                }
                #endregion

                #region Процедура подготовки элементов для репликации
                // Each active document with PrepareAttributeValues contributes its custom script
                // when that is non-empty, and otherwise the generated one, followed by a line
                // break. The result replaces the single placeholder in the object-prepare
                // template.
                string REPL_SESSION_OBJECT_PREPARE_TEMPLATE = GetTemplateString("TEMPLATE_OBJECT_PREPARE.TSQL");
                {
                    StringBuilder sbValue = new StringBuilder();
                    foreach (RepDocument doc in repConfig.DocumentsListActive())
                    {
                        if (doc.PrepareAttributeValues)
                        {
                            if (!string.IsNullOrEmpty(doc.ScriptForPrepareProcAttributeValuesCustom))
                                sbValue.Append(doc.ScriptForPrepareProcAttributeValuesCustom);
                            else
                                sbValue.Append(doc.ScriptForPrepareProcAttributeValues());

                            sbValue.AppendLine("");
                        }
                    }
                    REPL_SESSION_OBJECT_PREPARE_TEMPLATE = REPL_SESSION_OBJECT_PREPARE_TEMPLATE.Replace("/*TEMPLATE_SET_PREPARED_ATTRIBUTE_VALUES*/", sbValue.ToString());

                    sb.AppendLine(REPL_SESSION_OBJECT_PREPARE_TEMPLATE);
                    sb.AppendLine(ScriptUtils.Comment());
                }
                #endregion

                #region Триггера для подготовки объектов для репликации
                sb.AppendLine("-- Триггеры подготовки элементов для репликации");
                sb.AppendLine(ScriptUtils.Comment());
                sb.AppendLine(@"

");
                {
                    // For each active GenTrigger document, the generated trigger is appended
                    // first, then any AdditionalTriggers text exactly as stored.
                    TriggerScript trigScript = new TriggerScript();
                    foreach (RepDocument doc in repConfig.DocumentsListActive())
                    {
                        // генерация триггеров
                        if(doc.GenTrigger)
                        {
                            sb.AppendLine(ScriptUtils.Comment());
                            sb.AppendLine(RepConfiguration.FileDelimiterInScript(string.Format("ROOT_TABLE: TRR_{0}", doc.TableName)));
                            sb.AppendLine(ScriptUtils.Comment());
                            sb.Append(trigScript.Execute(doc));
                            sb.AppendLine(ScriptUtils.Comment());

                            if(!string.IsNullOrEmpty(doc.AdditionalTriggers))
                            {
                                sb.AppendLine(ScriptUtils.Comment());
                                sb.AppendLine("-- дополнительные триггеры");
                                sb.AppendLine(ScriptUtils.Comment());
                                // GO is appended after the additional trigger text so the next
                                // CREATE TRIGGER starts a new batch, as SQL Server requires.
                                sb.Append(doc.AdditionalTriggers + "\r\nGO\r\n");
                            }
                        }
                    }


                    #region Трригер для поиска дочерних таблиц и 1С объектов
                    // The child-tables trigger is skipped for snapshot configurations. This method
                    // can be called directly, so the check does not rely on the caller's
                    // branching.
                    if (!repConfig.IsSnapshot)
                    {
                        sb.Append(repConfig.Parent.ObjectChildTablesTrigger_RootTable());
                    }
                    #endregion
                    sb.AppendLine("");

                    #region После каждой генерации скрипта, триггеры, которые были удалены из конфигурации, удаляем на базе
                    {
                        RepTable t;
                        sb.Append(RepConfiguration.FileDelimiterInScript("10600_DROP_TRIGGER_TRR_OWNER"));
                        sb.AppendLine("-- удалить триггеры для отслеживания прав редактирования");
                        // All documents are scanned, not only active ones. For each document that
                        // is inactive or has owner transfer disabled, DBO.TRR_OWNER_<table> is
                        // dropped if it exists, so turning owner transfer off in the configuration
                        // also removes its trigger from the database.
                        foreach (RepDocument doc in repConfig.DocumentsList)
                        {
                            if (!doc.IsActive || !doc.EnableOwnerTransfer)
                            {
                                t = doc.Parent.Parent.RepTableByName(doc.TableName);
                                sb.AppendFormat(@"IF OBJECT_ID('DBO.TRR_OWNER_{0}') IS NOT NULL
    DROP TRIGGER DBO.TRR_OWNER_{0}
GO
", t.TableName);
                            }
                        }
                    }
                    #endregion
                }
                #endregion
                #region Процедура экспорта сессии репликации REPL_SESSION_EXPORT
                {
                    sb.AppendLine(ScriptUtils.Comment());
                    sb.AppendLine("-- Процедуры экспорта сессии репликации");
                    sb.AppendLine(ScriptUtils.Comment());
                    // The export template is passed unchanged to REPL_SESSION_EXPORT_INHERIT,
                    // which produces the export procedures from it.
                    string REPL_SESSION_EXPORT_TEMPLATE = GetTemplateString("TEMPLATE_SESSION_EXPORT.TSQL");
                    {
                        REPL_SESSION_EXPORT_INHERIT repSessionExportInherit = new REPL_SESSION_EXPORT_INHERIT();
                        sb.AppendLine(repSessionExportInherit.Execute(repConfig, REPL_SESSION_EXPORT_TEMPLATE));
                        sb.AppendLine(ScriptUtils.Comment());
                    }
                }
                #endregion

                #region Процедура импорта сессии репликации REPL_SESSION_IMPORT
                {
                    sb.AppendLine("-- Процедуры импорта сессии репликации");
                    sb.AppendLine(ScriptUtils.Comment());
                    string REPL_SESSION_IMPORT_TEMPLATE = GetTemplateString("TEMPLATE_SESSION_IMPORT.TSQL");
                    {
                        REPL_SESSION_IMPORT repSessionImport = new REPL_SESSION_IMPORT();
                        // The import generator receives its template unchanged and is followed by
                        // GO, because the templates appended next are written as they are.
                        sb.AppendLine(repSessionImport.Execute(repConfig, REPL_SESSION_IMPORT_TEMPLATE));
                        sb.AppendLine("GO");
                    }
                }
                #endregion
                
                #region Вывод произвольного скрипта POST
                {
                    // The remaining templates are appended exactly as read, with no placeholder
                    // replacement.
                    string bufferScriptPost = GetTemplateString("ADDITIONAL_SCRIPT_POST.TSQL");
                    sb.AppendLine(bufferScriptPost);
                }
                #endregion
                
                #region Импорт и экспорт Exchangers с центра на ветвь и с ветви на центр
                {
                    string addScript = GetTemplateString("Exchangers.tsql");
                    sb.AppendLine(addScript);
                }
                #endregion
                
                #region Обмен вложенными файлами
                {
                    sb.AppendLine(GetTemplateString("REPLICATION_FILES.SQL"));
                }
                #endregion

                #region Привыпадении на площадках вставляется функции из файла
                {
                    sb.AppendLine(GetTemplateString("1_REPL_PROC_FUNCTION.SQL"));
                }
                #endregion

                #region Процедура  запускает таск ProcessByFullTransformation
                {
                    sb.AppendLine(GetTemplateString("2_REPL_RUN_TASK_ByReplEvent.SQL"));
                }
                #endregion

                #region Процедура проверяет наличие ошибок после репликации
                {
                    sb.AppendLine(GetTemplateString("3_TEMPLATE_CHECK_ERROR.SQL"));
                }
                #endregion
                
                #region Процедура первоначальной репликации
                {
                    string addScript = GetTemplateString("4_REPL_SNAPSHOT.SQL");
                    sb.AppendLine(addScript);
                }
                #endregion

                #region Процедура передачи сетевых объектов
                {
                    string addScript = GetTemplateString("5_REPL_NETWORK.SQL");
                    sb.AppendLine(addScript);
                }
                #endregion

                // The final SELECT reports the current database name, so whoever runs the script
                // can see which database it was applied to.
                sb.AppendLine("SELECT 'Скрипт репликации прогнан на БД: ' + DB_NAME()");
                sb.AppendLine("GO");
            }
            #endregion
        }

        public void GenerateStartReplScript(StringBuilder sb, RepConfig repConfig)
        {
            // Builds the snapshot (initial replication) script for one configuration. It appends
            // the pre-snapshot template, only the owner-transfer columns, per-table export,
            // load-data and import procedures with no transfer step, then the identity map tables,
            // then REPL_SNAPSHOT built from TEMPLATE_SNAPSHOT with three placeholders filled.
            // Unlike the general script, the identity maps come after the table procedures here.
            sb.AppendLine("SET QUOTED_IDENTIFIER ON");
            sb.AppendLine("GO");

            sb.AppendLine(ScriptUtils.Comment());
            sb.AppendLine("-- " + repConfig.Name);
            sb.AppendLine(ScriptUtils.Comment());

            #region Создание процедуры первоначальной репликации
            {
                string buffer;

                #region Создание произвольного скрипта Pre
                {
                    buffer = GetTemplateString("ADD_SCRIPT_PRE_SNAPSHOT.tsql");
                    sb.AppendLine(buffer);
                }
                #endregion

                #region Создание процедур и таблиц для передачи владельца на объекты
                {
                    // Of the owner-transfer generator's outputs, only the columns are emitted in
                    // this branch.
                    REPL_OWNER_TRANS repOwnerTrans = new REPL_OWNER_TRANS(repConfig);
                    sb.AppendLine(ScriptUtils.Comment());
                    sb.AppendLine(RepConfiguration.FileDelimiterInScript("ПЕРЕДАЧА ПРАВ ВЛАДЕЛЬЦА (2)"));
                    sb.AppendLine(ScriptUtils.Comment());
                    
                    sb.AppendLine("-- Колонки в таблицах для передачи прав владельца на объекты");
                    sb.Append(repOwnerTrans.GenerateOtrColumns());
                    sb.AppendLine(ScriptUtils.Comment());
                }
                #endregion

                #region Генерация скриптов по конфигурации
                {
                    REPL_TABLE_IMPORT_LOADDATA repTableImportLoadData = new REPL_TABLE_IMPORT_LOADDATA(repConfig);
                    REPL_TABLE_IMPORT repTableImport = new REPL_TABLE_IMPORT(repConfig);
                    REPL_TABLE_EXPORT repTableExport = new REPL_TABLE_EXPORT();
                    
                    RepTable repTable;
                    foreach (RepConfigTableImport repConfigTableImport in repConfig.ImportTables)
                    {
                        repTable = repConfig.Parent.RepTableByName(repConfigTableImport.TableName);
                        
                        sb.AppendLine(RepConfiguration.FileDelimiterInScript(string.Format("20200_REPL_SNAPSHOT_{0}_EXPORT", repTable.TableName)));
                        // StartExport is used here instead of GeneralExport, which the general
                        // script uses for the same table.
                        sb.Append(repTableExport.StartExport(repTable));
                        sb.AppendLine(ScriptUtils.Comment());

                        sb.AppendLine(RepConfiguration.FileDelimiterInScript(string.Format("20200_REPL_SNAPSHOT_{0}_IMPORT_LOADDATA", repTable.TableName)));
                        sb.Append(repTableImportLoadData.Execute(repTable));
                        sb.AppendLine(ScriptUtils.Comment());

                        sb.AppendLine(RepConfiguration.FileDelimiterInScript(string.Format("20200_REPL_SNAPSHOT_{0}_IMPORT", repTable.TableName)));
                        sb.Append(repTableImport.ImportProcedure(repTable));
                        sb.AppendLine(ScriptUtils.Comment());
                    }
                }
                #endregion

                // GO closes the last procedure batch before the identity map section starts.
                sb.AppendLine("GO");

                #region Создание таблиц перекодировок IDENTITY
                {
                    sb.AppendLine(RepConfiguration.FileDelimiterInScript("20300_MapTableCreate"));
                    sb.AppendLine(@"------------------------------------------------------------");
                    sb.AppendLine(@"-- Создание таблиц перекодировок для ссылок на столбцы IDENTITY");
                    sb.AppendLine(@"------------------------------------------------------------");

                    REPL_SESSION_IMPORT sessionImport = new REPL_SESSION_IMPORT();
                    string s = sessionImport.CreateIdentityMapAllTables(repConfig);
                    sb.AppendLine(s);
                    sb.AppendLine("GO");
                }
                #endregion

                #region Процедура подготовки сессии репликации REPL_SNAPSHOT_EXPORT
                {
                    // The snapshot template has three placeholders, filled below in this order:
                    // map clean-up, begin script and end script.
                    buffer = GetTemplateString("TEMPLATE_SNAPSHOT.TSQL");

                    #region Генерация очистки удаленных таблиц из MAP
                    {
                        // Each import table contributes its DeleteIdentityMap text when that text
                        // is non-empty; tables that return nothing add no blank line.
                        REPL_SESSION_IMPORT sessionImport = new REPL_SESSION_IMPORT();
                        StringBuilder sbInner = new StringBuilder();
                        RepTable repTable;
                        string deleteIdentityMap;
                        foreach (RepConfigTableImport repConfigTableImport in repConfig.ImportTables)
                        {
                            repTable = repConfig.Parent.RepTableByName(repConfigTableImport.TableName);
                            deleteIdentityMap = sessionImport.DeleteIdentityMap(repTable);
                            if (!string.IsNullOrEmpty(deleteIdentityMap))
                                sbInner.AppendLine(deleteIdentityMap);
                        }
                        buffer = buffer.Replace("/*TEMPLATE_SCRIPT_CLEAR_MAP*/", sbInner.ToString());
                    }
                    #endregion

                    {
                        // Pre- and post-import scripts from active documents are collected into
                        // separate builders in document order, each followed by CRLF, and then
                        // substituted for the begin and end placeholders.
                        StringBuilder sbScriptBegin = new StringBuilder();
                        StringBuilder sbScriptEnd = new StringBuilder();
                        foreach (RepDocument doc in repConfig.DocumentsListActive())
                        {
                            if (!string.IsNullOrEmpty(doc.ScriptPostSessionImport))
                                sbScriptEnd.Append(doc.ScriptPostSessionImport + "\r\n");

                            if (!string.IsNullOrEmpty(doc.ScriptPreSessionImport))
                                sbScriptBegin.Append(doc.ScriptPreSessionImport + "\r\n");
                        }

                        buffer = buffer.Replace("/*TEMPLATE_SCRIPT_BEGIN*/", sbScriptBegin.ToString());
                        buffer = buffer.Replace("/*TEMPLATE_SCRIPT_END*/", sbScriptEnd.ToString());
                    }

                    REPL_SNAPSHOT replSnapshot = new REPL_SNAPSHOT();
                    // REPL_SNAPSHOT receives the fully substituted template.
                    sb.AppendLine(replSnapshot.Execute(repConfig, buffer));
                    sb.AppendLine("GO");

                    sb.AppendLine("SELECT 'Скрипт для первоначальной репликации прогнан на БД: ' + DB_NAME()");
                }
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Генерирует скрипт предимпортной проверки
        /// </summary>
        /// <param name="sb"></param>
        public void GeneratePreImportScript(StringBuilder sb, RepConfiguration conf, bool IsForScript = false)
        {
            // Appends temp-table definitions for import: one table per RepTable with
            // GenerateImportTempTable set, followed by fixed tables for owner transfer, the
            // work-period check, discount conditions, nested identity maps and series-in-lot.
            sb.AppendLine(@"------------------------------------------------------------");
            sb.AppendLine(@"-- Создание временных таблиц для импортируемых данных");
            sb.AppendLine(@"------------------------------------------------------------");
            #region Создание таблиц под загрузку объектов
            foreach (RepTable repTable in conf.RepTableList)
            {
                if (repTable.GenerateImportTempTable)
                {
                    // The table's own ScriptCreateTempTable supplies the definition; tables
                    // without the flag get none.
                    sb.Append(repTable.ScriptCreateTempTable());
                    sb.AppendLine(ScriptUtils.Comment());
                }
            }
            #endregion

            #region Создание таблицы под передачу владельца на объекты
            // This table is dropped and recreated, so its existing rows are discarded on every
            // run.
            sb.Append(@"
IF OBJECT_ID('TEMPDB..#REPL_SESSION_OWNER_TRANSFER') IS NOT NULL DROP TABLE #REPL_SESSION_OWNER_TRANSFER
CREATE TABLE #REPL_SESSION_OWNER_TRANSFER
(
    ID_ROW_GLOBAL UNIQUEIDENTIFIER NOT NULL,
    ID_TABLE SMALLINT NOT NULL,
    ID_ROW_OWNER_OLD UNIQUEIDENTIFIER NOT NULL,
    ID_ROW_OWNER_NEW UNIQUEIDENTIFIER NOT NULL,
    ID_REPLICATION_SESSION UNIQUEIDENTIFIER NOT NULL
)
");
            sb.AppendLine(ScriptUtils.Comment());
            #endregion

            #region Создание таблицы под передачу проверки открытости рабочего периода
            // This table is created only if it is missing. Unlike the others, rows already in it
            // are kept when the script runs again in the same session.
            sb.Append(@"
IF OBJECT_ID('TEMPDB..#REPL_DOCUMENT_IMPORT_CHECK_WORK_PERIOD') IS NULL
	CREATE TABLE #REPL_DOCUMENT_IMPORT_CHECK_WORK_PERIOD (
		ID_DOCUMENT_GLOBAL UNIQUEIDENTIFIER PRIMARY KEY,
		DATE_OP DATETIME,
		IN_OPEN_WORK_PERIOD BIT)
");
            sb.AppendLine(ScriptUtils.Comment());
            #endregion

            #region Создание таблицы под условия скидок
            // All three tables in this block are dropped and recreated, so each starts empty.
            sb.Append(@"
IF OBJECT_ID('TEMPDB..#REPL_DISCOUNT2_CONDITION_VALUE') IS NOT NULL DROP TABLE #REPL_DISCOUNT2_CONDITION_VALUE
CREATE TABLE #REPL_DISCOUNT2_CONDITION_VALUE (        
	[ID_DISCOUNT2_CONDITION_GLOBAL] UNIQUEIDENTIFIER,
    [CONDITION_VALUE_PRIORITY] INT,
    [CONDITION_VALUE] VARCHAR(300),
	TABLE_NAME VARCHAR(128),
	ID_FIELD VARCHAR(128),
	CONDITION_VALUE_GLOBAL VARCHAR(200),
    [OWNER_TRANSFER_VALID] BIT NOT NULL DEFAULT 1,
    [IN_OPEN_WORK_PERIOD] BIT NOT NULL DEFAULT 1)

IF OBJECT_ID('TEMPDB..#REPL_NESTED_OBJECT_IDENTITY_MAP') IS NOT NULL DROP TABLE #REPL_NESTED_OBJECT_IDENTITY_MAP
CREATE TABLE #REPL_NESTED_OBJECT_IDENTITY_MAP (
    ID_ROW_GLOBAL UNIQUEIDENTIFIER,
    ID_TABLE SMALLINT,
    ID_ROW_LOCAL BIGINT)

IF OBJECT_ID('TEMPDB..#SERIES_IN_LOT') IS NOT NULL DROP TABLE #SERIES_IN_LOT
CREATE TABLE #SERIES_IN_LOT (
	ID_SERIES_GLOBAL UNIQUEIDENTIFIER,
    SERIES_MODIFIED DATETIME,
	ID_LOT_GLOBAL UNIQUEIDENTIFIER)
");
            sb.AppendLine(ScriptUtils.Comment());
            #endregion

            // With IsForScript, every single quote in the whole builder is doubled, including any
            // text the caller appended before this call. Example: 'TEMPDB..#X' becomes
            // ''TEMPDB..#X'', which is the escaping needed to place the text inside a T-SQL string
            // literal.
            if (IsForScript)
            {
                sb.Replace("'", "''");
            }
        }

        /// <summary>
        /// Генерация скрипта-заглушечки для блокировки репликации
        /// </summary>
        /// <returns></returns>
        public string GetReplicationDummyScript()
        {
            // Returns the template text unchanged; no placeholders are replaced.
            return GetTemplateString("REPLICATION_DUMMY.TSQL");
        }

        /// <summary>
        /// Генерация полного скрипта на все конфигурации
        /// </summary>
        /// <param name="conf"></param>
        /// <returns></returns>
        public string GenGeneralScriptAllConf(RepConfiguration conf)
        {
            // Builds the full script for all configurations. A version check is emitted from the
            // first non-snapshot configuration only, and none at all if every configuration is a
            // snapshot. The structure template follows, then each configuration in list order:
            // snapshot configurations get GenerateStartReplScript, and the others are validated
            // and get GenerateGeneralReplScript. Any exception aborts the whole build.
            StringBuilder sb = new StringBuilder();
            
            sb.AppendLine(RepConfiguration.FileDelimiterInScript("10010_CheckVersion"));
            foreach (RepConfig cfg in conf.RepConfigList)
            {
                if (!cfg.IsSnapshot)
                {
                    // An empty compatibility list or version number throws before any template is
                    // read.
                    string CompatVersion = cfg.CompatProductVersionsScript;
                    if(string.IsNullOrEmpty(CompatVersion))
                        throw new Exception("Не задан список совместимых версий продукта!");

                    if(string.IsNullOrEmpty(cfg.Version))
                        throw new Exception("Не задан номер версии репликации!");

                    // The version is inserted unquoted. Example: "5" gives SET
                    // @SCRIPT_REPL_VERSION = 5, so the value must be valid as a T-SQL expression.
                    string ReplVersion = "SET @SCRIPT_REPL_VERSION = " + cfg.Version;

                    string buffer = GetTemplateString("TEMPLATE_CHECK_VERSION.TSQL");
                    buffer = buffer.Replace("/*TEMPLATE_PRODUCT_VERSION*/", CompatVersion.ToString());
                    buffer = buffer.Replace("/*TEMPLATE_SCRIPT_REPL_VERSION*/", ReplVersion.ToString());
                    sb.Append(buffer);
                    break; // только один раз проверяем
                }
            }

            sb.AppendLine(RepConfiguration.FileDelimiterInScript("10015_STRUCTURE"));
            {
                string s = GetTemplateString("STRUCTURE.TSQL");
                sb.AppendLine(s);

                foreach (RepConfig cfg in conf.RepConfigList)
                {
                    if (cfg.IsSnapshot) {
                        // Each configuration is built in its own builder and then appended, so the
                        // order of configurations in the output follows RepConfigList.
                        StringBuilder sbResult = new StringBuilder();
                        GenerateStartReplScript(sbResult, cfg);
                        sb.Append(sbResult);
                    } else {
                      //  проверка

                        string test = RepTableValidate.Validate(cfg); 
                        // If validation fails, the message is written to trace and an exception
                        // is thrown, so no partial script is returned.
                        if(!string.IsNullOrEmpty(test)) 
                        {
						    System.Diagnostics.Trace.Write(test);
						    throw new Exception(test);
                        }

                        StringBuilder sbResult = new StringBuilder();
                        GenerateGeneralReplScript(sbResult, cfg);
                        sb.Append(sbResult);
                    }
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Вывод шаблона в строку
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string GetTemplateString(string fileName)
        {
            // Looks for the template first at the path Utils.AppDir gives for the file name. If it
            // is not there, the code falls back to a SqlScript folder three levels above the
            // application directory. If neither file exists, an exception names only the file, not
            // the paths searched.
            string path = Utils.AppDir(fileName);
            if (!File.Exists(path))
            {
                // The fallback is a relative path with backslash separators, combined with the
                // application directory.
                path = Path.Combine(Utils.AppDir(), @"..\..\..\SqlScript");
                path = Path.Combine(path, fileName);
            }

            if (File.Exists(path))
            {
                // The file is read with Encoding.Default, which depends on the runtime and the
                // system settings, so template files must be saved in a matching encoding for
                // non-ASCII text to survive.
                using (StreamReader sr = new StreamReader(path, Encoding.Default))
                {
                    return sr.ReadToEnd();
                }
            }
            else
                throw new Exception(string.Format("Не найден файл шаблона: {0}", fileName));
        }

        /// <summary>
        /// Has the same shape as GenGeneralScriptAllConf, including the single version check and
        /// its exceptions, but calls the structure-only variants and runs no RepTableValidate step.
        /// </summary>
        public string GenGeneralScriptStructure(RepConfiguration conf)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(RepConfiguration.FileDelimiterInScript("10010_CheckVersion"));
            foreach (RepConfig cfg in conf.RepConfigList)
            {
                if (!cfg.IsSnapshot)
                {
                    string CompatVersion = cfg.CompatProductVersionsScript;
                    if (string.IsNullOrEmpty(CompatVersion))
                        throw new Exception("Не задан список совместимых версий продукта!");

                    if (string.IsNullOrEmpty(cfg.Version))
                        throw new Exception("Не задан номер версии репликации!");

                    string ReplVersion = "SET @SCRIPT_REPL_VERSION = " + cfg.Version;

                    string buffer = GetTemplateString("TEMPLATE_CHECK_VERSION.TSQL");
                    buffer = buffer.Replace("/*TEMPLATE_PRODUCT_VERSION*/", CompatVersion.ToString());
                    buffer = buffer.Replace("/*TEMPLATE_SCRIPT_REPL_VERSION*/", ReplVersion.ToString());
                    sb.Append(buffer);
                    break; // только один раз проверяем
                }
            }

            sb.AppendLine(RepConfiguration.FileDelimiterInScript("10015_STRUCTURE"));
            {
                string s = GetTemplateString("STRUCTURE.TSQL");
                sb.AppendLine(s);

                foreach (RepConfig cfg in conf.RepConfigList)
                {
                    // Snapshot configurations get only owner columns and identity maps; the others
                    // get the structural part of the general script.
                    if (cfg.IsSnapshot)
                    {
                        
                        StringBuilder sbResult = new StringBuilder();
                        GenerateStartReplScriptOfStructure(sbResult, cfg);
                        sb.Append(sbResult);
                    }
                    else
                    {
                        StringBuilder sbResult = new StringBuilder();
                        GenerateGeneralReplScriptOfStructure(sbResult, cfg);
                        sb.Append(sbResult);
                    }
                }
                return sb.ToString();
            }
        }

        public void GenerateStartReplScriptOfStructure(StringBuilder sb, RepConfig repConfig)
        {
            // Emits the structural subset of the snapshot script: owner-transfer columns, then
            // identity map tables, with no procedures and no templates.
            sb.AppendLine("SET QUOTED_IDENTIFIER ON");
            sb.AppendLine("GO");

            #region Создание процедур и таблиц для передачи владельца на объекты
            {
                REPL_OWNER_TRANS repOwnerTrans = new REPL_OWNER_TRANS(repConfig);
                sb.AppendLine(ScriptUtils.Comment());
                sb.AppendLine(RepConfiguration.FileDelimiterInScript("ПЕРЕДАЧА ПРАВ ВЛАДЕЛЬЦА (2)"));
                sb.AppendLine(ScriptUtils.Comment());

                sb.AppendLine("-- Колонки в таблицах для передачи прав владельца на объекты");
                sb.Append(repOwnerTrans.GenerateOtrColumns());
                sb.AppendLine(ScriptUtils.Comment());
            }
            #endregion

            // GO separates the owner-column batch from the identity map section.
            sb.AppendLine("GO");

            #region Создание таблиц перекодировок IDENTITY
            {
                sb.AppendLine(ScriptUtils.Comment());
                sb.AppendLine(@"-- Создание таблиц перекодировок для ссылок на столбцы IDENTITY");
                sb.AppendLine(ScriptUtils.Comment());

                REPL_SESSION_IMPORT sessionImport = new REPL_SESSION_IMPORT();
                string s = sessionImport.CreateIdentityMapAllTables(repConfig);
                sb.AppendLine(s);
                sb.AppendLine("GO");
            }
            #endregion
        }

        public void GenerateGeneralReplScriptOfStructure(StringBuilder sb, RepConfig repConfig)
        {
            // Emits the structural subset of the general script: identity maps, the root/child
            // view, owner-transfer columns and the four configuration views. It leaves out
            // REPLICATION_TABLE, procedures, triggers and templates.
            sb.AppendLine("SET QUOTED_IDENTIFIER ON");
            sb.AppendLine("GO");

            #region Создание таблиц перекодировок IDENTITY
            {
                sb.AppendLine(@"------------------------------------------------------------");
                sb.AppendLine(@"-- Создание таблиц перекодировок для ссылок на столбцы IDENTITY");
                sb.AppendLine(@"------------------------------------------------------------");

                REPL_SESSION_IMPORT sessionImport = new REPL_SESSION_IMPORT();
                string s = sessionImport.CreateIdentityMapAllTables(repConfig);
                sb.AppendLine(s);
                sb.AppendLine("GO");
            }
            #endregion

            #region Создание массива MV_REPLICATION_TABLE_ROOT_DCT
            {
                // This section gets a plain comment line in addition to the delimiter.
                sb.AppendLine("-- 10100_MV_REPLICATION_TABLE_ROOT_DCT");
                sb.AppendLine(RepConfiguration.FileDelimiterInScript("10100_MV_REPLICATION_TABLE_ROOT_DCT"));
                sb.Append(MV_REPLICATION_TABLE_ROOT_DCT(repConfig));
                sb.AppendLine(ScriptUtils.Comment());
            }
            #endregion

            #region Создание процедур и таблиц для передачи владельца на объекты
            {
                REPL_OWNER_TRANS repOwnerTrans = new REPL_OWNER_TRANS(repConfig);
                sb.AppendLine(ScriptUtils.Comment());
                sb.AppendLine(RepConfiguration.FileDelimiterInScript("ПЕРЕДАЧА ПРАВ ВЛАДЕЛЬЦА (1)"));
                sb.AppendLine(ScriptUtils.Comment());

                sb.AppendLine("-- Колонки в таблицах для передачи прав владельца на объекты");
                // Owner columns come before the views, the same order as in the full general
                // script.
                sb.Append(repOwnerTrans.GenerateOtrColumns());
            }
            #endregion

            #region Представления по конфигурации
            {
                // The four views are produced by the same methods as in the full script, so their
                // text is identical in both outputs.
                sb.AppendLine(RepConfiguration.FileDelimiterInScript("10210_MV_REPLICATION_PREPARE_OBJECT"));
                sb.Append(MV_REPLICATION_PREPARE_OBJECT(repConfig));
                sb.AppendLine(ScriptUtils.Comment());

                sb.AppendLine(RepConfiguration.FileDelimiterInScript("10210_MV_REPLICATION_DOCUMENT_TYPE"));
                sb.Append(MV_REPLICATION_DOCUMENT_TYPE(repConfig));
                sb.AppendLine(ScriptUtils.Comment());

                sb.AppendLine(RepConfiguration.FileDelimiterInScript("10220_MV_REPLICATION_DOCUMENT_WITH_ATTRIBUTE"));
                sb.Append(MV_REPLICATION_DOCUMENT_WITH_ATTRIBUTE(repConfig));
                sb.AppendLine(ScriptUtils.Comment());

                sb.AppendLine(RepConfiguration.FileDelimiterInScript("10230_MV_REPLICATION_COMPATIBILITY_VERSION"));
                sb.Append(MV_REPLICATION_COMPATIBILITY_VERSION(repConfig));
                sb.AppendLine(ScriptUtils.Comment());
            }
            #endregion
        }
    }
}
