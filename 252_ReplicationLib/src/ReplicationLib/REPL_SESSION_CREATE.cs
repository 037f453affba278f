/*
 * Generates the SQL that fills a replication export session from the active documents of a
 * RepConfig, by putting generated blocks in place of marker comments in a caller-supplied script
 * template. Execute walks the active documents once and builds three pieces: the session item
 * inserts, the per-table filters and the date-bounded manual export selects. It then calls
 * FILL_REPLICATION_DOCUMENT_TREE and FILL_REPL_OBJECT_2_OBJECT, which walk the same documents
 * again for their own markers. SqlValue turns GUIDs into SQL literals for the tree rows, and the
 * class keeps no fields, so every call builds a fresh string.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ReplicationLib
{
    public class REPL_SESSION_CREATE
    {
        /// <summary>
        /// Создание процедуры формирования сессии экспорта для конкретной базы в соответствии
        /// с настройками правил репликации
        /// </summary>
        /// <param name="cfg">правила репликации</param>
        public string Execute(RepConfig cfg, string template)
        {
            // Each builder collects the content of one marker, and blocks are appended in
            // DocumentsListActive order, so the generated SQL runs in that order.
            StringBuilder sbRefresh = new StringBuilder();
            StringBuilder sbTemplateDocs = new StringBuilder();
            StringBuilder sbTemplateFilter = new StringBuilder();

            // Counts the documents seen so far; it is used only to put a blank line between
            // consecutive blocks in sbRefresh.
            Int32 nIndex = 0;
            // Session fill for one document: rows of table {1} in #REPLICATION_LOG_FOR_SESSION are
            // joined to the document table {3} on its global key {4}, with a description computed
            // by {2}. The block runs only when @T holds that table number.
            const string TEMPLATE = @"
-----------------------------------------------------------
-- {0}
-----------------------------------------------------------
IF EXISTS(SELECT * FROM @T WHERE ID_TABLE = {1}) BEGIN
    INSERT INTO REPLICATION_SESSION_ITEM ( ID_REPLICATION_SESSION, ID_TABLE, ID_ROW_GLOBAL, [DESCRIPTION])
    SELECT DISTINCT @ID_REPLICATION_SESSION, RL.ID_TABLE, RL.ID_ROW_GLOBAL,
        {2}
    FROM #REPLICATION_LOG_FOR_SESSION RL
        INNER JOIN {3} DOC ON DOC.{4} = RL.ID_ROW_GLOBAL AND RL.ID_TABLE = {1}
    IF @@ERROR <> 0 GOTO ERR
END";
            // Used for custom fill scripts; only {0} (comment) and {2} (script) appear, so the
            // table number passed as {1} does not show in the output.
            const string TEMPLATE_SCRIPT = @"
-- {0}
{2}
            ";
            // Manual export: copies the global keys of every row of table {2} that matches {4}
            // into #REPLICATION_LOG, but only when #DOC asks for that table.
            const string TEMPLATE_EXPORT_DOCUMENTS = @"
-----------------------------------------------------------
-- {0}
-----------------------------------------------------------
IF EXISTS(SELECT 1 FROM #DOC WHERE ID_TABLE = {1}) BEGIN
    INSERT INTO #REPLICATION_LOG (ID_TABLE, ID_ROW_GLOBAL)
    SELECT {1}, {3} FROM {2}
    WHERE {4}
END";

            // Only {0}, {1} and {4} are placeholders here, so the extra filter passed as {4} has
            // to begin with AND to extend the WHERE on RL.ID_TABLE.
            const string TEMPLATE_FILTER = @"
    -----------------------------------------------------------
    -- {0}
    -----------------------------------------------------------
    INSERT @TABLE (ID_ROW_GLOBAL, ID_TABLE)
    SELECT DISTINCT RL.ID_ROW_GLOBAL, {1}
    FROM #REPLICATION_LOG RL
    WHERE RL.ID_TABLE = {1} {4}";


            foreach (RepDocument repDoc in cfg.DocumentsListActive())
            {
                if (nIndex++ > 0)
                {
                    sbRefresh.AppendLine("");
                }

                // Default builds everything from the document settings; any other kind inserts
                // FillSessionScript as given and adds no filter or manual export block.
                if (repDoc.FillSessionKind == EPrepareScript.Default)
                {
                    // полностью из настроек
                    string sDocNum = (string.IsNullOrEmpty(repDoc.FieldDocNum) ? "NULL" : "DOC." + repDoc.FieldDocNum);
                    // A missing field becomes the literal NULL; otherwise it is qualified with the
                    // DOC alias of the join, e.g. FieldDocText NAME gives DOC.NAME.
                    string sDocText = (string.IsNullOrEmpty(repDoc.FieldDocText) ? "NULL" : "DOC." + repDoc.FieldDocText);
                    string sDocDate = (string.IsNullOrEmpty(repDoc.FieldDocDate) ? "NULL" : "DOC." + repDoc.FieldDocDate);

                    // Number and text reach DBO.REPL_DOCUMENT_NAME as VARCHAR(40) and
                    // VARCHAR(128), with the date expression passed unchanged.
                    string name_expr = string.Format(@"DBO.REPL_DOCUMENT_NAME(CAST({0} AS VARCHAR(40)), CAST({1} AS VARCHAR(128)), {2})", sDocNum, sDocText, sDocDate);

                    sbRefresh.AppendFormat(TEMPLATE, repDoc.TableComment, repDoc.TableNumber, name_expr, repDoc.TableName, repDoc.PrimaryKeyGlobal);

                    // Example: ScriptExportFilter STATE = 1 for table 7 yields WHERE RL.ID_TABLE =
                    // 7  AND STATE = 1, while an empty filter leaves only the table test.
                    string sFilterT1 = (string.IsNullOrEmpty(repDoc.ScriptExportFilter) ? "" : " AND " + repDoc.ScriptExportFilter);

                    sbTemplateFilter.AppendFormat(TEMPLATE_FILTER, repDoc.TableComment, repDoc.TableNumber, repDoc.PrimaryKeyGlobal, repDoc.TableName, sFilterT1);

                    // выгрузка документов
                    if (repDoc.ForManualExport)
                    {
                        string sDateFilter = string.Empty;
                        if (string.IsNullOrEmpty(repDoc.FieldDocDate))
                        {
                            // 1 = 1 keeps the WHERE clause valid when there is no date column, so
                            // every row of the table is exported.
                            sDateFilter = "1 = 1";
                        }
                        else
                        {
                            // Otherwise the date column is bounded by @DATE_FR and @DATE_TO, both
                            // inclusive under BETWEEN, so the surrounding template has to declare
                            // these two variables.
                            sDateFilter = string.Format("{0} BETWEEN @DATE_FR AND @DATE_TO", repDoc.FieldDocDate);
                        }

                        sbTemplateDocs.AppendFormat(TEMPLATE_EXPORT_DOCUMENTS, repDoc.TableComment, repDoc.TableNumber, repDoc.TableName, repDoc.PrimaryKeyGlobal, sDateFilter);
                    }
                }
                else
                {
                    // по строке полностью
                    sbRefresh.AppendFormat(TEMPLATE_SCRIPT, repDoc.TableComment, repDoc.TableNumber, repDoc.FillSessionScript);
                }
            }

            // Replace swaps every occurrence of its marker; a marker missing from the template
            // simply drops that block, and a null template throws.
            template = template.Replace(@"/*TEMPLATE_FILTER*/", sbTemplateFilter.ToString());
            template = template.Replace(@"/*TEMPLATE_CREATE*/", sbRefresh.ToString());
            template = template.Replace(@"/*EXPORT_DOCUMENTS_CREATE*/", sbTemplateDocs.ToString());

            // The tree and object-to-object sections come from separate passes over the same
            // active documents, each filling its own marker.
            string document_tree_source = FILL_REPLICATION_DOCUMENT_TREE(cfg);
            template = template.Replace(@"/*DOCUMENT_TREE*/", document_tree_source);

            string object2object_source = FILL_REPL_OBJECT_2_OBJECT(cfg);
            template = template.Replace("/*OBJECT_2_OBJECT*/", object2object_source);

            return template;
        }

        /// <summary>
        /// Guid.Empty maps to NULL, so a missing id or parent is stored as NULL; any other value is
        /// quoted in the default hyphenated GUID format.
        /// </summary>
        public string SqlValue(Guid guid)
        {
            if (guid == Guid.Empty)
            {
                return "NULL";
            }

            return string.Format("'{0}'", guid);
        }

        /// <summary>
        /// Emits INSERT INTO REPLICATION_DOCUMENT_TREE statements: one root row per active
        /// document, then one row per export tree item, chained with UNION ALL and split into
        /// batches by GO.
        /// </summary>
        public string FILL_REPLICATION_DOCUMENT_TREE(RepConfig cfg)
        {
            StringBuilder sb = new StringBuilder();


            string template = "INSERT INTO REPLICATION_DOCUMENT_TREE (ID_ROW, ID_PARENT, TABLE_NAME, ID_TABLE_ROOT) \n          ";
            string union = @"UNION ALL ";
            // command is the prefix for the next SELECT: the full INSERT header at the start of
            // each document, and UNION ALL after that.
            string command = template;

            // Trace: the root row and items 1 to 99 share one INSERT. Item 100 opens a new INSERT
            // after GO and resets i, so each later batch also holds up to 100 rows.
            int partSize = 100;

            foreach (RepDocument repDoc in cfg.DocumentsListActive())
            {
                var tree = repDoc.ExportTablesAll();
                sb.AppendLine("");
                sb.AppendFormat(command + "SELECT {0}, {1}, '{2}', {3}", SqlValue(repDoc.Id), "NULL", repDoc.TableName, repDoc.TableNumber);
                command = union;

                int i = 0;
                foreach (var item in tree)
                {
                    i++;
                    // Items without a parent hang directly under the document's root row, which is
                    // identified by repDoc.Id.
                    var parent = item.ParentId == Guid.Empty ? repDoc.Id : item.ParentId;

                    if (i >= partSize)
                    {
                        i = 0;
                        sb.AppendLine(Environment.NewLine + "GO");
                        sb.AppendLine("");
                        sb.AppendFormat(template + "SELECT {0}, {1}, '{2}', {3}", SqlValue(item.Id), SqlValue(parent), item.TableNameLocal, repDoc.TableNumber);
                    }
                    else
                    {
                        sb.AppendLine("");
                        sb.AppendFormat(command + "SELECT {0}, {1}, '{2}', {3}", SqlValue(item.Id), SqlValue(parent), item.TableNameLocal, repDoc.TableNumber);
                    }

                }
                // Adds one for the document's own root row.
                var count = tree.Count + 1;

                sb.AppendLine("");
                sb.AppendLine(Environment.NewLine + "GO -- Total " + count + " structure rows inserted for document \"" + repDoc.TableName + "\".");
                // Resetting to the full header makes the next document start a new INSERT after
                // this GO.
                command = template;
            }

            return sb.ToString();
        }


        /// <summary>
        /// Emits one REPL_OBJECT_2_OBJECT row, each in its own batch, for every distinct root
        /// object document found in an active document's export tree, then a count comment.
        /// </summary>
        public string FILL_REPL_OBJECT_2_OBJECT(RepConfig cfg)
        {
            StringBuilder sb = new StringBuilder();

            List<int> documents = new List<int>();
            int docSubCount = 0;
            foreach (var repDoc in cfg.DocumentsListActive())
            {
                var tree = repDoc.ExportTablesAll();
                docSubCount = 0;
                // The seen-list and the counter are reset per document, so one child document can
                // be linked under several parents but only once under each.
                documents.Clear();
                foreach (var item in tree)
                {
                    var currentTable = cfg.Parent.RepTableByName(item.TableNameLocal);
                    // Only tree tables flagged as root object tables produce a link.
                    if (currentTable.IsRootObjectTable)
                    {
                        var repDocumentObject = cfg.RepDocumentByTableName(item.TableNameLocal);
                        if (documents.Contains(repDocumentObject.TableNumber)) //Только первое вхождение, чтобы заполнить документ, который передается.
                            continue;

                        documents.Add(repDocumentObject.TableNumber);
                        sb.AppendFormat(@"
INSERT DBO.REPL_OBJECT_2_OBJECT (ID_TABLE_PARENT, ID_TABLE_CHILD)
SELECT {0}, {1}
GO", repDoc.TableNumber, repDocumentObject.TableNumber);
                        docSubCount++;
                    }
                }

                sb.AppendFormat(@"
-- В объект {0} входит {1} объектов
", repDoc.TableName, docSubCount);
            }
            return sb.ToString();
        }
    }
}
