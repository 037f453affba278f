/*
 * Generates the export-side SQL for a replication database and puts it in place of marker comments
 * in a supplied template. The output covers preparation procedures for each active document and
 * each inheritance table, temp row tables, the calls that run those procedures, and the final
 * export calls. Execute first validates the configuration and stores it in a field that
 * CreateTempTableRows reads, so that helper depends on Execute having set it. Document procedures
 * come from RepTable and RepDocument script methods. The inheritance calls follow
 * ExportObjectOrder, while the per-table PREPARE_OBJECT and PREPARE calls are listed at run time
 * by SQL ordered on the OrderBy column.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ralraRex.MetaData.Core;

namespace ReplicationLib
{
    public class REPL_SESSION_EXPORT_INHERIT
    {
        /// <summary>
        /// Set at the start of each Execute call and read by CreateTempTableRows, so calls to
        /// Execute on one instance must not overlap.
        /// </summary>
        private RepConfig repConfig;

        /// <summary>
        /// Создание процедуры формирования наследственных записей при экспорте для конкретной базы в соответствии
        /// с настройками правил репликации
        /// </summary>
        /// <param name="_repConfig">правила репликации</param>
        public string Execute(RepConfig _repConfig, string template)
        {
            repConfig = _repConfig;

            // A non-empty validation message stops generation before any SQL is built, and is
            // thrown as a plain Exception carrying that text.
            string validateResult = RepTableValidate.Validate(repConfig);

            if (!string.IsNullOrEmpty(validateResult))
            {
                throw new Exception(validateResult);
            }

            StringBuilder sbCheckModification = new StringBuilder();
            StringBuilder sbTemplateTableRows = new StringBuilder();

            /* PROCEDURE STRINGS */
            StringBuilder sbProcPrepareObject = new StringBuilder();
            StringBuilder sbProcPrepare = new StringBuilder();
            StringBuilder sbProcPrepareIdentity = new StringBuilder();

            /* SELECT AND EXEC STATEMENTS */
            StringBuilder sbPrepareObjects = new StringBuilder();
            StringBuilder sbPrepares = new StringBuilder();

            /* DOCUMENT SOURCE STRINGS */
            StringBuilder sbDocs = new StringBuilder();
            StringBuilder sbDocFillSessionNestedObject = new StringBuilder();

            StringBuilder sbPrepareObjectsInherited = new StringBuilder();
            StringBuilder sbPrepareInherited = new StringBuilder();

            StringBuilder sbExport = new StringBuilder(); //таблица для экспорта в документе, передачи

            StringBuilder sbScriptSessionExportEnd = new StringBuilder();

            // PREPARE_OBJECT tables come first in the output, then the PREPARE ones; each set has
            // one table per import table.
            sbTemplateTableRows.AppendLine("-- для оптимизации экспорта вложенных объектов");
            // временные таблицы $ROWS_OBJECT
            sbTemplateTableRows.Append(CreateTempTableRows(EPrepareType.PREPARE_OBJECT));
            sbTemplateTableRows.AppendLine("-- для финального экспорта");
            sbTemplateTableRows.AppendLine("");
            // временные таблицы $ROWS
            sbTemplateTableRows.Append(CreateTempTableRows(EPrepareType.PREPARE));

            // вызовы PREPARE_OBJECT_INHERIT и PREPARE_INHERIT хранимок для вложенных объектов
            List<RepTable> exportOptimisationTables = repConfig.ExportOptimisationTables();
            sbPrepareObjectsInherited.AppendFormat("\r\n-- PREPARE_OBJECT_INHERIT\r\n");
            sbPrepareInherited.AppendFormat("\r\n-- PREPARE_INHERIT\r\n");

            // процедуры PREPARE_OBJECT и PREPARE для документов
            foreach (RepDocument repDoc in repConfig.DocumentsListActive())
            {
                // The document's generated PREPARE_OBJECT and PREPARE scripts below go through
                // AppendFormat as format strings with no arguments, so a single brace inside them
                // would throw FormatException.
                RepTable repTable = repDoc.Parent.Parent.RepTableByName(repDoc.TableName, true);

                // процедура для документа PREPARE_OBJECT
                sbProcPrepareObject.AppendFormat(repTable.ScriptCreatePrepareProc(repDoc, EPrepareType.PREPARE_OBJECT, false));

                // процедура из настроек для процедуры экспорта идентити
                sbProcPrepareIdentity.Append(repDoc.StriptPrepareIdentity());

                // процедура для документа PREPARE
                sbProcPrepare.AppendFormat(repTable.ScriptCreatePrepareProc(repDoc, EPrepareType.PREPARE, false));

                // проверка модификации объектов
                if (repDoc.CheckExportModification)
                {
                    // Collects rows whose current modification column differs from the
                    // DATE_MODIFIED captured in #table$ROWS. CreateTempTableRows adds that column
                    // only for root object tables whose document has this check.
                    sbCheckModification.AppendFormat(@"
INSERT #CHECK_DATE_MODIFIED (ID_ROW_GLOBAL, DATE_MODIFIED, ID_TABLE)
SELECT ROWS.{0}, T.{2}, {3}
FROM #{1}$ROWS ROWS
	INNER JOIN {1} T ON ROWS.{0} = T.{0}
WHERE T.{2} != ROWS.DATE_MODIFIED
", repTable.PrimaryKeyGlobal, repTable.TableName, repDoc.DateModifiedColumn, repDoc.TableNumber);
                }

                // Custom end-of-export scripts are concatenated in document order, each starting
                // on a new line.
                if (!string.IsNullOrEmpty(repDoc.ScriptSessionExportEnd))
                {
                    sbScriptSessionExportEnd.AppendFormat(@"
{0}", repDoc.ScriptSessionExportEnd);
                }
            }

            // заполнение sbPrepareObjectsInherited и sbPrepareInherited
            foreach (RepDocument repDoc in repConfig.ExportObjectOrder)
            {
                // INHERIT calls follow ExportObjectOrder rather than document order and cover only
                // optimisation tables; at run time each call is skipped when its temp table is
                // empty.
                RepTable repTable = repDoc.Parent.Parent.RepTableByName(repDoc.TableName, true);

                if (exportOptimisationTables.Contains(repTable))
                {
                    sbPrepareObjectsInherited.AppendFormat(@"IF EXISTS (SELECT 1 FROM #{0}$ROWS_OBJECT) 
    EXEC DBO.[REPL_{0}_PREPARE_OBJECT_INHERIT] @ID_REPLICATION_SESSION, @ID_REPLICATION_CONFIG, @FULL_EXPORT 
", repTable.TableName);

                    sbPrepareInherited.AppendFormat(@"IF EXISTS (SELECT 1 FROM #{0}$ROWS) 
    EXEC DBO.[REPL_{0}_PREPARE_INHERIT] @ID_REPLICATION_SESSION, @ID_REPLICATION_CONFIG, @FULL_EXPORT 
", repTable.TableName);
                }
            }

            StringBuilder sbPrepareObjectInherited = new StringBuilder();
            StringBuilder sbProcPrepareInherited = new StringBuilder();
            // Each optimisation table gets two INHERIT procedures: one for PREPARE_OBJECT, with
            // true as third argument, and one for PREPARE, with false.
            foreach (RepTable repTable in exportOptimisationTables)
            {
                // создание процедуры для наследственной таблицы, нужной для оптимизации экспорта вложенных объектов документов
                sbPrepareObjectInherited.AppendFormat(repTable.ScriptCreatePrepareInheritProc(repConfig, EPrepareType.PREPARE_OBJECT, true));

                // создание процедуры PREPARE_INHERIT для наследственной таблицы
                sbProcPrepareInherited.AppendFormat(repTable.ScriptCreatePrepareInheritProc(repConfig, EPrepareType.PREPARE, false));
            }

            // Inheritance procedures are appended after all document procedures under the same two
            // markers.
            sbProcPrepareObject.AppendFormat(sbPrepareObjectInherited.ToString());
            sbProcPrepare.AppendFormat(sbProcPrepareInherited.ToString());

            // Builds the call list at run time. FOR XML PATH('') concatenates one EXEC for every
            // table found in #REPLICATION_SESSION_ITEM or flagged IsScriptPrepareRootElement,
            // ordered by OrderBy, and sp_executesql runs it with the three session parameters.
            sbPrepareObjects.AppendLine(@"
DECLARE @SQL1 NVARCHAR(MAX) 
SET @SQL1 =  
    ( 
        SELECT  
            'EXEC DBO.[REPL_'+TAB.TABLE_NAME+'_PREPARE_OBJECT] @ID_REPLICATION_SESSION, @ID_REPLICATION_CONFIG, @FULL_EXPORT '+CHAR(10) 
            FROM 
                MV_REPLICATION_TABLE_PREPARE_OBJECT TAB 
                LEFT JOIN (SELECT DISTINCT ID_TABLE FROM #REPLICATION_SESSION_ITEM) I ON I.ID_TABLE = TAB.ID_TABLE 
            WHERE 
                I.ID_TABLE IS NOT NULL 
                OR  
                TAB.IsScriptPrepareRootElement = 1 
            ORDER BY  
                TAB.[OrderBy] 
            FOR XML  
                PATH('') 
    ) 

EXEC SP_EXECUTESQL  
    @SQL1,  
    N'@ID_REPLICATION_SESSION UNIQUEIDENTIFIER, @ID_REPLICATION_CONFIG UNIQUEIDENTIFIER, @FULL_EXPORT BIT', 
    @ID_REPLICATION_SESSION=@ID_REPLICATION_SESSION, 
    @ID_REPLICATION_CONFIG=@ID_REPLICATION_CONFIG, 
    @FULL_EXPORT=@FULL_EXPORT 

");

            // The fixed PREPARE_OBJECT_INHERIT calls run after the dynamically listed
            // PREPARE_OBJECT procedures.
            sbPrepareObjects.AppendFormat(sbPrepareObjectsInherited.ToString());

            // Same query as the block above, but each line calls the table's _PREPARE procedure
            // and the text goes into @SQL2; both blocks read MV_REPLICATION_TABLE_PREPARE_OBJECT.
            sbPrepares.AppendLine(@"
DECLARE @SQL2 NVARCHAR(MAX) 
SET @SQL2 =  
    ( 
        SELECT  
            'EXEC DBO.[REPL_'+TAB.TABLE_NAME+'_PREPARE] @ID_REPLICATION_SESSION, @ID_REPLICATION_CONFIG, @FULL_EXPORT '+CHAR(10) 
            FROM 
                MV_REPLICATION_TABLE_PREPARE_OBJECT TAB 
                LEFT JOIN (SELECT DISTINCT ID_TABLE FROM #REPLICATION_SESSION_ITEM) I ON I.ID_TABLE = TAB.ID_TABLE 
            WHERE 
                I.ID_TABLE IS NOT NULL 
                OR  
                TAB.IsScriptPrepareRootElement = 1 
            ORDER BY  
                TAB.[OrderBy] 
            FOR XML  
                PATH('') 
    ) 

EXEC SP_EXECUTESQL  
    @SQL2,  
    N'@ID_REPLICATION_SESSION UNIQUEIDENTIFIER, @ID_REPLICATION_CONFIG UNIQUEIDENTIFIER, @FULL_EXPORT BIT', 
    @ID_REPLICATION_SESSION=@ID_REPLICATION_SESSION, 
    @ID_REPLICATION_CONFIG=@ID_REPLICATION_CONFIG, 
    @FULL_EXPORT=@FULL_EXPORT 

");

            // PREPARE_INHERIT calls follow the dynamic PREPARE calls.
            sbPrepares.AppendFormat(sbPrepareInherited.ToString());

            // Full-export reset and nested-object fill scripts from each document, concatenated in
            // DocumentsListActive order.
            foreach (RepDocument repDoc in repConfig.DocumentsListActive())
            {
                sbDocs.Append(repDoc.ScriptResetFullExport());
                sbDocFillSessionNestedObject.Append(repDoc.StriptFillSessionNestedObject());
            }

            // One export call per import table, run only when that table's #table$ROWS holds rows.
            foreach (RepConfigTableImport repConfigTableImport in repConfig.ImportTables)
            {
                RepTable repTable = repConfig.Parent.RepTableByName(repConfigTableImport.TableName);
                sbExport.AppendFormat(@"IF EXISTS(SELECT * FROM #{0}$ROWS)
    EXEC DBO.[REPL_{0}_EXPORT]
", repTable.TableName);

            }

            // Each marker is replaced in full, and a marker absent from the template drops its
            // block without error.
            template = template.Replace(@"/*PROCEDURE_PREPARE_OBJECT*/", sbProcPrepareObject.ToString());
            template = template.Replace(@"/*PROCEDURE_PREPARE*/", sbProcPrepare.ToString());

            template = template.Replace(@"/*TEMPLATE_TABLES_ROWS*/", sbTemplateTableRows.ToString());

            template = template.Replace(@"/*TEMPLATE_PREPARE_OBJECT*/", sbPrepareObjects.ToString());
            template = template.Replace(@"/*TEMPLATE_PREPARE*/", sbPrepares.ToString());

            template = template.Replace(@"/*PROCEDURE_SET_FULL_EXPORT*/", sbDocs.ToString());

            template = template.Replace(@"/*PROCEDURE_PREPARE_IDENTITY*/", sbProcPrepareIdentity.ToString());
            
            template = template.Replace(@"/*PROCEDURE_FILL_SESSION_OBJECT*/", sbDocFillSessionNestedObject.ToString());
            template = template.Replace(@"/*TEMPLATE_EXPORT*/", sbExport.ToString());

            template = template.Replace(@"/*TEMPLATE_CHECK_OBJECT_MODIFICATION*/", sbCheckModification.ToString());

            template = template.Replace(@"/*TEMPLATE_SCRIPT_SESSION_EXPORT_END*/", sbScriptSessionExportEnd.ToString());

            return template;
        }

        /// <summary>
        /// Создание временных таблиц строк для таблиц импорта из настроек
        /// (Например таблиц, используемых для экспорта объектов)
        /// </summary>
        /// <param name="prepareType">предварительная выгрузка</param>
        /// <returns>sql код, создающий временные таблицы и их индексы</returns>
        private string CreateTempTableRows(EPrepareType prepareType)
        {
            // Returns one CREATE TABLE and one CREATE INDEX per import table, with the key column
            // typed from the table's ROWS primary key field.
            StringBuilder sbRez = new StringBuilder();

            RepTableField repTableField = null;
            foreach (RepConfigTableImport repConfigTableImport in repConfig.ImportTables)
            {
                RepTable repTable = repConfig.Parent.RepTableByName(repConfigTableImport.TableName);
                repTableField = repTable.PrimaryKeyForTableROWS_Field;

                // The type is compared in upper case below, but the original spelling is kept in
                // the output.
                string pkType = repTableField.Type;

                RepDocument repDocument = repConfig.RepDocumentByTableName(repTable.TableName);
                // A table with no matching document gets no modification check.
                bool isChackExportModification = (repDocument != null) && repDocument.CheckExportModification;

                // Only VARCHAR gets a length: Length -1 becomes (max), and Length 50 becomes
                // VARCHAR(50). Every other type is used unchanged.
                if (pkType.ToUpper() == "VARCHAR")
                {
                    if (repTableField.Length == -1)
                    {
                        pkType += "(max)";
                    }
                    else
                    {
                        pkType += "(" + repTableField.Length.ToString() + ")";
                    }
                }

                // PREPARE_OBJECT tables carry a FULL_EXPORT flag defaulting to 1. PREPARE tables
                // for root object tables with a modification check carry DATE_MODIFIED, which the
                // #CHECK_DATE_MODIFIED block in Execute reads. All other tables hold only the key.
                if (prepareType == EPrepareType.PREPARE_OBJECT)
                {
                    sbRez.AppendFormat(@"CREATE TABLE #{2}${3} ({1} {0}, FULL_EXPORT BIT DEFAULT (1))
", UtilsEx.Key(pkType), repTableField.Name, repTable.TableName, repTable.TempTableRowsSuffix(prepareType));
                }
                else if ((prepareType == EPrepareType.PREPARE) && isChackExportModification && repTable.IsRootObjectTable)
                {
                    sbRez.AppendFormat(@"CREATE TABLE #{2}${3} ({1} {0}, DATE_MODIFIED DATETIME)
", UtilsEx.Key(pkType), repTableField.Name, repTable.TableName, repTable.TempTableRowsSuffix(prepareType));
                }
                else
                {
                    sbRez.AppendFormat(@"CREATE TABLE #{2}${3} ({1} {0})
", UtilsEx.Key(pkType), repTableField.Name, repTable.TableName, repTable.TempTableRowsSuffix(prepareType));
                }

                // The index name combines table, suffix and key column, so each temp table gets
                // its own distinct index name.
                sbRez.AppendFormat(@"CREATE INDEX IX_#{0}${2}${1} ON #{0}${2} ({1})
", repTable.TableName, repTableField.Name, repTable.TempTableRowsSuffix(prepareType));
            }

            return sbRez.ToString();
        }
    }
}
