/*
 * Builds the T-SQL text of a stored procedure that loads one replicated table from its temp table
 * into the real table. ImportProcedure checks the per-mode generation flags and calls
 * InitializeList to fill the shared field lists and reference dictionary. It then wraps the body
 * from LoadTableFromXml in a header from ScriptUtils.ProcedureBeg and a RETURN 0 / GO trailer. The
 * body sets the update-permission flag, the broadcast and audit variables and the user scripts,
 * then imports rows either through a per-row cursor or with set-based UPDATE and INSERT
 * statements, and finally fills the key mapping table. The private emit helpers all read the
 * instance fields, so InitializeList must run before them, and one instance shared by concurrent
 * calls would mix those fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ReplicationLib.SqlScript
{
    /// <summary>
    /// Per-table state lives in the list fields between one ImportProcedure call and the end of its
    /// LoadTableFromXml; repConfig is the only state kept across calls.
    /// </summary>
    public class REPL_TABLE_IMPORT
    {
        /// <summary>
        /// Fields whose Import flag is set, in the table's field order; these are the columns
        /// written by every generated INSERT.
        /// </summary>
        private List<RepTableField> insertList;
        /// <summary>
        /// insertList without the global primary key column (names compared after UtilsEx.Key), so
        /// a generated UPDATE never rewrites the key it matches rows on.
        /// </summary>
        private List<RepTableField> updateList;
        /// <summary>
        /// Every field that becomes a T-SQL variable or a cursor or CTE column: imported, exported,
        /// local key or global key fields.
        /// </summary>
        private List<RepTableField> variableList;
        /// <summary>
        /// Keyed by UtilsEx.Key of a reference's local key field; holds only references whose field
        /// is imported and not UNIQUEIDENTIFIER, and those columns are written through a $MAP
        /// lookup instead of the received value.
        /// </summary>
        private Dictionary<String, RepTableRef> refDict;
        /// <summary>
        /// The last element of each list, compared by reference so that list emitters can put a
        /// comma after every item but this one.
        /// </summary>
        RepTableField insertLast;
        RepTableField updateLast;
        RepTableField variableLast;

        /// <summary>
        /// Supplies the snapshot or general mode that most branches test, plus the document list
        /// and the parent used to look up linked tables.
        /// </summary>
        RepConfig repConfig;
        public REPL_TABLE_IMPORT(RepConfig _repConf)
        {
            this.repConfig = _repConf;
        }

        /// <summary>
        /// Same as the two-argument overload with the generation flags checked, so a table with
        /// generation turned off yields an empty string.
        /// </summary>
        public String ImportProcedure(RepTable repTable)
        {
            return ImportProcedure(repTable, true);
        }

        /// <summary>
        /// генерация процедуры импорта из XML
        /// </summary>
        /// <returns></returns>
        public String ImportProcedure(RepTable repTable, Boolean checkGenImportProc)
        {
            if (repTable == null)
            {
                // A null table is rejected before any flag is read.
                throw new Exception("Не задана таблица для создания скрипта IMPORT!");
            }

            // In general mode a table with GenImportProcGeneral off produces no script; passing
            // checkGenImportProc = false forces generation anyway.
            if (checkGenImportProc && !repConfig.IsSnapshot && !repTable.GenImportProcGeneral)
            {
                return String.Empty;
            }

            // The same rule for snapshot mode, governed by GenImportProcSnapshot instead.
            if (checkGenImportProc && repConfig.IsSnapshot && !repTable.GenImportProcSnapshot)
            {
                return String.Empty;
            }


            // Must run before the count check below and before LoadTableFromXml, because every
            // emitter reads the lists filled here.
            InitializeList(repTable);

            // With no variables the cursor FETCH list and the CTE select lists would be empty, so
            // the table is rejected.
            if (variableList.Count == 0)
            {
                throw new Exception("Не заданы столбцы для импорта:" + repTable.ToString());
            }

            StringBuilder sb = new StringBuilder();
            string repl_procedure_name;
            // Snapshot and general procedures get distinct names, so both can exist side by side;
            // alias ABC gives REPL_SNAPSHOT_ABC_IMPORT or REPL_ABC_IMPORT.
            if (repConfig.IsSnapshot)
            {
                repl_procedure_name = String.Format("REPL_SNAPSHOT_{0}_IMPORT", repTable.TableAlias);
            }
            else
            {
                repl_procedure_name = String.Format("REPL_{0}_IMPORT", repTable.TableAlias);
            }

            List<String> defineParams = new List<String>();

            // Each entry carries its own separator: the first ends in a comma and the last has
            // none, so a new parameter needs its comma placed by hand.
            defineParams.Add("@ID_REPLICATION_SESSION_PARAM UNIQUEIDENTIFIER,");
            defineParams.Add("@REPL_VERSION INT = 1");

            sb.Append(ScriptUtils.ProcedureBeg(repl_procedure_name, defineParams));
            sb.AppendLine("");

            sb.Append(LoadTableFromXml(repTable));
            sb.AppendLine("");

            // GO ends the CREATE batch, so the returned text can be concatenated with other
            // procedure scripts.
            sb.AppendLine("RETURN 0");
            sb.AppendLine("GO");

            return sb.ToString();
        }

        /// <summary>
        /// Рассылать веем правки из нашего справочника??
        /// </summary>
        /// <param name="repTable"></param>
        /// <returns></returns>
        private Boolean BroadcastChanges(RepTable repTable)
        {
            if (repConfig.IsSnapshot)
            {
                return false;
            }

            // Without a global key there is no ID_ROW_GLOBAL value to collect into @AFFECTED_ROW,
            // so broadcasting is off.
            if (String.IsNullOrWhiteSpace(repTable.PrimaryKeyGlobal))
            {
                return false;
            }
            foreach (RepDocument doc in repConfig.DocumentsList)
            {
                if (repTable.TableName == doc.TableName && doc.BroadcastChangesFromPeriferia
                    && doc.GenTrigger)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Like BroadcastChanges, but it scans DocumentsListActive() and needs only GenTrigger, so
        /// a triggered document enables audit forwarding even when periphery broadcasting is off.
        /// </summary>
        private Boolean BroadcastAudit(RepTable repTable)
        {
            if (repConfig.IsSnapshot)
            {
                return false;
            }

            if (String.IsNullOrWhiteSpace(repTable.PrimaryKeyGlobal))
            {
                return false;
            }
            foreach (RepDocument doc in repConfig.DocumentsListActive())
            {
                if (repTable.TableName == doc.TableName && doc.GenTrigger)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Rebuilds all list fields from scratch for the given table, so leftovers from an earlier
        /// table never leak into the next script.
        /// </summary>
        private void InitializeList(RepTable repTable)
        {
            insertList = new List<RepTableField>();
            updateList = new List<RepTableField>();
            variableList = new List<RepTableField>();
            refDict = new Dictionary<String, RepTableRef>();

            foreach (RepTableField rtField in repTable.TableFields)
            {
                if (rtField.Import)
                {
                    insertLast = rtField;
                    insertList.Add(rtField);
                }

                // Key and export-only fields join the variables even when not imported, so the
                // cursor can fetch them for matching, existence checks and broadcasting.
                if (rtField.Import || repTable.IsPrimaryKeyLocal(rtField) || repTable.IsPrimaryKeyGlobal(rtField) || rtField.Export)
                {
                    variableLast = rtField;
                    variableList.Add(rtField);
                }
            }

            // The global key name is normalized once and compared with each imported field to keep
            // it out of updateList.
            String pkf = UtilsEx.Key(repTable.PrimaryKeyGlobal);
            foreach (RepTableField rtField in insertList)
            {
                String nameKey = UtilsEx.Key(rtField.Name);
                if (nameKey == pkf)
                    continue;

                updateLast = rtField;
                updateList.Add(rtField);
            }


            foreach (RepTableRef rtRef in repTable.TableRefs)
            {
                RepTableField rtField = repTable.GetRepTableField(rtRef.KeyFieldLocal, true);
                // A reference whose local column is not imported is never written, so it needs no
                // mapping.
                if (!rtField.Import)
                    continue;

                // UNIQUEIDENTIFIER reference columns are left out of refDict, so their received
                // values are written without a $MAP lookup.
                if (rtField.SqlType2() == ESqlType.UNIQUEIDENTIFIER)
                {
                    continue;
                }

                String keyColName = UtilsEx.Key(rtRef.KeyFieldLocal);
                // Dictionary.Add throws if two references share the same normalized local key
                // field.
                refDict.Add(keyColName, rtRef);
            }
        }

        /// <summary>
        /// Assembles the procedure body; the order of the appended pieces matters because the later
        /// T-SQL refers to variables declared earlier and expects the cursor query to be completed
        /// right after it is declared.
        /// </summary>
        private String LoadTableFromXml(RepTable repTable)
        {
            // Both flags are computed once here and passed down to the cursor path; the batch path
            // computes BroadcastChanges again on its own.
            bool locBroadcastChanges = BroadcastChanges(repTable);
            bool locBroadcastAudit = BroadcastAudit(repTable);

            StringBuilder sb = new StringBuilder();
            if (!repConfig.IsSnapshot)
            {
                // In general mode a database function decides per session and table whether
                // existing rows may be overwritten; the compare and UPDATE filters later test
                // @CAN_UPDATE_ROW.
                sb.AppendFormat(@"
-- можно ли обновлять данные
DECLARE @CAN_UPDATE_ROW BIT
SELECT @CAN_UPDATE_ROW = dbo.FN_REPLICATION_CAN_UPDATE_ROW(@ID_REPLICATION_SESSION_PARAM, '{0}')
", repTable.TableName);
            }
            else
            {
                // An initial (snapshot) load may always overwrite, so the flag is set to 1.
                sb.AppendFormat(@"
-- можно ли обновлять данные - в начальной репликации можно всегда
DECLARE @CAN_UPDATE_ROW BIT
SET @CAN_UPDATE_ROW = 1
", repTable.TableName);
            }

            if (locBroadcastChanges || locBroadcastAudit)
            {
                // These declarations must come before the SET and INSERT statements emitted
                // further down; both flags start at 0 and are raised later only for the broadcast
                // kinds that apply.
                sb.AppendFormat(@"
---------------------------------------------------------------------------------------------------
-- Отправка информации на узел АУДИТ
---------------------------------------------------------------------------------------------------
DECLARE @AFFECTED_ROW TABLE (ID_ROW_GLOBAL UNIQUEIDENTIFIER, ID_STORE BIGINT, ID_CONTRACTOR BIGINT, ID_REPLICATION_NETWORK UNIQUEIDENTIFIER)

DECLARE @ID_CONTRACTOR_CAME_FROM BIGINT 
SET @ID_CONTRACTOR_CAME_FROM = (SELECT C.ID_CONTRACTOR
                                    FROM REPLICATION_SESSION RS INNER JOIN CONTRACTOR C ON RS.ID_CONTRACTOR_FROM_GLOBAL = C.ID_CONTRACTOR_GLOBAL
                                    WHERE RS.ID_REPLICATION_SESSION = @ID_REPLICATION_SESSION_PARAM )

---------------------------------------------------------------------------------------------------
-- надо ли рассылать пришедшие данные другим участникам - Аудиторам
---------------------------------------------------------------------------------------------------
DECLARE @BROADCAST_TO_AUDITOR BIT
SET @BROADCAST_TO_AUDITOR = 0

---------------------------------------------------------------------------------------------------
-- надо ли рассылать пришедшие данные другим участникам - перифериям
---------------------------------------------------------------------------------------------------
DECLARE @BROADCAST_CHANGES_FROM_PERIFERIA BIT
SET @BROADCAST_CHANGES_FROM_PERIFERIA = 0
                ");
            }

            // The table's transform script runs before any before-body script, default filling or
            // delete.
            sb.Append(repTable.ScriptImportTableTransform());

            if (repConfig.IsSnapshot)
            {
                // Mode-specific before-body scripts run first and the common
                // ScriptImportBeforeBody after them.
                if (!String.IsNullOrEmpty(repTable.ScriptImportBeforeBodySnapshot))
                {
                    sb.AppendLine("");
                    sb.AppendLine(repTable.ScriptImportBeforeBodySnapshot);
                }
            }
            else
            {
                if (!String.IsNullOrEmpty(repTable.ScriptImportBeforeBodyGeneral))
                {
                    sb.AppendLine("");
                    sb.AppendLine(repTable.ScriptImportBeforeBodyGeneral);
                }
            }

            if (!String.IsNullOrEmpty(repTable.ScriptImportBeforeBody))
            {
                sb.AppendLine("");
                sb.AppendLine(repTable.ScriptImportBeforeBody);
            }

            sb.AppendLine("");
            // Fills defaults in the temp table before deletes and imports read it; alias ABC gives
            // EXEC ... '#REPL_ABC','ABC'.
            sb.AppendLine(String.Format("EXEC DBO.REPL_SET_DEFAUL_VALUE_TO_TEMP_TABLE '#REPL_{0}','{0}'", repTable.TableAlias));
            sb.AppendLine("");

            // Selects every object member table; used for the work period check script.
            RepTable.ObjectStructureSelector isObjStructSel = new RepTable.ObjectStructureSelector((RepTableExportStructure exportTable, RepTable repTableThis) =>
            {
                return exportTable.IsObjectMember;
            });

            // Narrower selector for the delete script: object members whose import type is Insert
            // or DeleteUpdateInsert.
            RepTable.ObjectStructureSelector isObjStructSelImport = new RepTable.ObjectStructureSelector((RepTableExportStructure exportTable, RepTable repTableThis) =>
            {
                return exportTable.IsObjectMember && (repTableThis.TableImportType == ETableImportType.Insert || repTableThis.TableImportType == ETableImportType.DeleteUpdateInsert);
            });

            string expression = null;
            bool checkWorkPeriod = false;


            // For a root object table the work period check comes from its document and only in
            // general mode; the check script is emitted here and rows are filtered on
            // TAB.IN_OPEN_WORK_PERIOD = 1.
            if (repTable.IsRootObjectTable)
            {
                RepDocument doc = repConfig.RepDocumentByTableName(repTable.Name);
                if (doc != null && !repConfig.IsSnapshot)
                {
                    checkWorkPeriod = doc.CheckWorkPeriodOnImport;
                    if (checkWorkPeriod)
                    {
                        String checkWorkPeriodStatement = repTable.GenerateObjectCheckWorkPeriodScript(isObjStructSel);
                        sb.Append(checkWorkPeriodStatement);
                        sb.AppendLine("");
                        expression = String.Format(" AND TAB.IN_OPEN_WORK_PERIOD = 1");
                    }
                }
            }
            else
            {
                bool isObjMemberCheckWorkPeriod = false;
                // A member table decides through its own CheckWorkPeriodOnImport; here only the
                // filter is added and checkWorkPeriod stays false for the delete script.
                isObjMemberCheckWorkPeriod = repTable.CheckWorkPeriodOnImport(repConfig);
                if (isObjMemberCheckWorkPeriod)
                {
                    expression = String.Format(" AND TAB.IN_OPEN_WORK_PERIOD = 1");
                }
            }

            String deleteStatement = repTable.GenerateObjectDeleteScript(isObjStructSelImport, checkWorkPeriod);
            sb.Append(deleteStatement);

            // Variables are needed only by the cursor path; the batch path reads the temp table
            // columns directly.
            if (!repTable.ImportRowsByBatch)
            {
                sb.Append(DeclareVariable(repTable));
            }

            if (locBroadcastChanges)
            {
                sb.AppendLine("");
                sb.AppendLine("-- надо ли рассылать пришедшие данные другим участникам - перифериям");
                sb.AppendLine("SET @BROADCAST_CHANGES_FROM_PERIFERIA = DBO.REPL_BROADCAST_CHANGES_FROM_PERIFERIA(@ID_REPLICATION_SESSION_PARAM) ");
            }

            if (locBroadcastAudit)
            {
                // Auditor forwarding is on only when an active non-self config with the AUDITOR
                // export model exists, and it is switched off again for DCT_FOR_ALL sessions.
                sb.AppendLine(@"
-- надо ли рассылать пришедшие данные другим участникам - аудиторам
SET @BROADCAST_TO_AUDITOR = CASE WHEN EXISTS(select * from REPLICATION_CONFIG where is_self=0 and is_Active=1 and Export_Model = 'AUDITOR') THEN 1 ELSE 0 END 

-- Рассылку DCT_FOR_ALL... пересылать на аудит ненадо. 
IF EXISTS(select *from replication_session rs where rs.ID_REPLICATION_SESSION = @ID_REPLICATION_SESSION_PARAM and REPLICATION_MODEL = 'DCT_FOR_ALL') 
BEGIN 
    SET @BROADCAST_TO_AUDITOR = 0 
END  
");
            }
            if (repTable.ImportRowsByBatch)
            {
                if (locBroadcastChanges || locBroadcastAudit)
                {
                    sb.AppendLine("");
                    sb.AppendLine("IF @BROADCAST_CHANGES_FROM_PERIFERIA = 1 OR @BROADCAST_TO_AUDITOR = 1 ");
                    // In batch mode every global key in the temp table is recorded here, before
                    // any WHERE filter or change test is applied.
                    sb.AppendFormat(@"    INSERT @AFFECTED_ROW (ID_ROW_GLOBAL) SELECT {0} FROM {1} ", repTable.PrimaryKeyGlobal, repTable.TempTable);
                    sb.AppendLine("");
                }
            }

            if (!repConfig.IsSnapshot)
            {
                // Must run before the rows are inserted: NOT EXISTS against the real table marks
                // as new only the keys not yet stored locally, cast to VARCHAR(40) for the log
                // column.
                if (repTable.IsDctRootTable || repTable.LogNewRowId)
                {
                    sb.AppendLine("");
                    sb.AppendLine("-- добавить в REPL_IMPORT_NEW_DCT_ELEMENT коды новых записей");
                    sb.AppendFormat(@"INSERT REPL_IMPORT_NEW_DCT_ELEMENT(ID_REPLICATION_SESSION, ROOT_TABLE_NAME, ID_ROW_GLOBAL) 
    SELECT @ID_REPLICATION_SESSION_PARAM, '{0}', CAST({1} AS VARCHAR(40)) 
        FROM {2} REM 
        WHERE NOT EXISTS(SELECT * FROM {0} LOC WHERE REM.{1} = LOC.{1}) 
", repTable.TableName, repTable.PrimaryKeyGlobal, repTable.TempTable);
                }
            }


            sb.AppendLine("");

            if (!repTable.ImportRowsByBatch)
            {
                // The cursor SELECT ends at FROM ... TAB; the WHERE and ORDER BY appended below
                // complete its query, so nothing may be emitted in between.
                sb.Append(DeclareCursor(repTable));
            }

            String dictUpdateRulesScript = string.Empty;

            if (!repConfig.IsSnapshot)
            {
                //Идея о том как обновлять неконсистентные данные.
                //Для каждого импортируемого документа определяются подчиненные таблицы.
                //Если среди обновляемых записей есть подчиненные (главные) записи, по которым отсутствует внешний ключ, то мы их будем импортировать не часто.
                //Например, чтобы импортировать накладную, то надо чтобы импортировались и записи по этой накладной в этот приход, в этот раз.
                dictUpdateRulesScript = generateDictionaryUpdateRulesScript(repTable);
            }

            // In snapshot mode only ConditionForInsert filters the rows.
            String whereByConditionForInsert = repTable.ConditionForInsert;
            String locWhereScript = null;

            // With no condition in snapshot mode locWhereScript stays null, and
            // StringBuilder.Append adds nothing for it, so no WHERE is emitted at all.
            if (repConfig.IsSnapshot)
            {
                if (!String.IsNullOrEmpty(whereByConditionForInsert))
                {
                    locWhereScript = String.Format(@"WHERE {0}
", whereByConditionForInsert);
                }
            }
            else
            {
                if (!String.IsNullOrEmpty(dictUpdateRulesScript))
                {
                    dictUpdateRulesScript = String.Format(@"
    AND ({0}
        )", dictUpdateRulesScript);
                }

                if (!String.IsNullOrEmpty(whereByConditionForInsert))
                {
                    whereByConditionForInsert = String.Format(@"
    AND ({0}
        )", whereByConditionForInsert);
                }
                // Example: rules R, condition C and the work period filter give WHERE (1 = 1),
                // then AND (R), AND (C) and AND TAB.IN_OPEN_WORK_PERIOD = 1; the (1 = 1) lets
                // every optional part begin with AND.
                locWhereScript = String.Format(@"WHERE (1 = 1){0}{1}{2}
", dictUpdateRulesScript, whereByConditionForInsert, expression);
            }

            String locImportOrderScript = null;
            if (!String.IsNullOrEmpty(repTable.ImportOrderExpression))
            {
                locImportOrderScript = String.Format(@"ORDER BY {0}
", repTable.ImportOrderExpression);
            }

            // The cursor path writes the WHERE and ORDER BY into the cursor declaration; the batch
            // path passes them into its own SELECTs.
            if (!repTable.ImportRowsByBatch)
            {
                sb.Append(locWhereScript);
                sb.Append(locImportOrderScript);
                sb.AppendLine("");
                sb.Append(ImportRowsByCursor(repTable, locBroadcastChanges, locBroadcastAudit));
            }
            else
            {
                sb.Append(ImportRowsByBatch(repTable, locWhereScript, locImportOrderScript));
            }

            // Runs after the rows are written, so the join to the real table sees the newly
            // inserted local rows.
            ScriptInsertRef(sb, repTable);

            // After-body order is general-mode script, common script, then snapshot script, unlike
            // the before-body order above.
            if (!repConfig.IsSnapshot)
            {
                if (!String.IsNullOrEmpty(repTable.ScriptImportAfterBodyGeneral))
                {
                    sb.AppendLine("");
                    sb.AppendLine(repTable.ScriptImportAfterBodyGeneral);
                }
            }

            if (!String.IsNullOrEmpty(repTable.ScriptImportAfterBody))
            {
                sb.AppendLine("");
                sb.AppendLine(repTable.ScriptImportAfterBody);
            }

            if (repConfig.IsSnapshot)
            {
                if (!String.IsNullOrEmpty(repTable.ScriptImportAfterBodySnapshot))
                {
                    sb.AppendLine("");
                    sb.AppendLine(repTable.ScriptImportAfterBodySnapshot);
                }
            }

            if (locBroadcastAudit || locBroadcastChanges)
            {
                string importedByAudit = "NULL";
                // 'AUDITOR' is passed only when audit forwarding is the sole reason for preparing;
                // with periphery broadcasting on, NULL is passed.
                if (!locBroadcastChanges && locBroadcastAudit)
                {
                    importedByAudit = "'AUDITOR'";
                }

                sb.AppendLine("");
                sb.AppendLine("-- подготовить к репликации");
                sb.AppendLine("IF EXISTS(SELECT * FROM @AFFECTED_ROW)");
                sb.AppendLine("BEGIN ");
                // The keys are copied into a temp table because a called procedure can read a
                // caller's temp table but not its table variable; any existing copy is dropped
                // first.
                sb.AppendLine("    IF OBJECT_ID('tempdb..#AFFECTED_ROW') is not nUll drop table #AFFECTED_ROW ");
                sb.AppendLine("    CREATE TABLE #AFFECTED_ROW (ID_ROW_GLOBAL UNIQUEIDENTIFIER, ID_STORE BIGINT, ID_CONTRACTOR BIGINT, ID_REPLICATION_NETWORK UNIQUEIDENTIFIER) ");


                sb.AppendLine("    INSERT INTO #AFFECTED_ROW (ID_ROW_GLOBAL) SELECT ID_ROW_GLOBAL FROM @AFFECTED_ROW ");

                // The procedure name comes from the real table name, e.g. REPL_SET_PREPARED_ABC,
                // and gets the sender contractor found from the session.
                sb.AppendFormat("    EXEC DBO.REPL_SET_PREPARED_{0} {1}, @ID_CONTRACTOR_CAME_FROM ", repTable.TableName, importedByAudit);
                sb.AppendLine("");
                sb.AppendLine("END ");

            }
            sb.AppendLine("");

            return sb.ToString();
        }

        /// <summary>
        /// Returns an OR expression that lets a row through when updates are allowed or a linked
        /// table rule matches; it returns an empty string when there are no rules or no linked
        /// tables.
        /// </summary>
        private string generateDictionaryUpdateRulesScript(RepTable repTable)
        {
            string dictUpdateRulesScript = string.Empty;
            if (repTable.DictUpdateRules != null && repTable.DictUpdateRules.LinkedTables.Count > 0)
            {
                string mainPar = @"-- можем обновлять справочники в составе документов ИЛИ
        (@CAN_UPDATE_ROW = 1)" + Environment.NewLine;




                // Used when the linked table is not a master: the row is not in our table yet and
                // the linked temp table holds at least one row that is new locally and points at
                // it.
                string sectionForMaster = @"          -- импортируемая запись в нашей таблице НЕ присутствует в базе в настоящий момент И В ТО ЖЕ ВРЕМЯ
            (
                (TAB.{6} NOT IN (SELECT O.{6} FROM {0} O))
                AND
                -- существует хотя бы одна новая запись в составе подчинённой таблицы, которой нет в базе в настоящее время, и которая ссылается на эту запись
                (EXISTS
                    (SELECT 1 FROM {4} TEMP_L
                     WHERE TEMP_L.{5} NOT IN (SELECT L.{5} FROM {2} L) 
                        AND TEMP_L.{3} = TAB.{1}
                    )
                )
            )";

                // Used for a master link: some linked temp row refers to this row and its global
                // key was logged as new in REPL_IMPORT_NEW_DCT_ELEMENT for this session under the
                // linked table's name.
                string sectionForNotMaster = @"
            (/* REPLACE_SECTION */
                EXISTS
                (
                    -- импортировать (вставлять) только записи по новым записям в главной
                    SELECT 1
                    FROM {4} TEMP_L
                    WHERE
                        TEMP_L.{5} IN
                        (
                            SELECT CAST(NDE.ID_ROW_GLOBAL AS UNIQUEIDENTIFIER)
                            FROM REPL_IMPORT_NEW_DCT_ELEMENT NDE
                            WHERE
                                NDE.ID_REPLICATION_SESSION = @ID_REPLICATION_SESSION_PARAM AND
                                NDE.ROOT_TABLE_NAME = '{2}' 
                                {7}
                        ) AND
                        TEMP_L.{3} = TAB.{1}
                )
        )";

                dictUpdateRulesScript = mainPar;

                foreach (var linkedTable in repTable.DictUpdateRules.LinkedTables)
                {
                    // The text starts as mainPar and only grows, so each section is prefixed with
                    // OR: (@CAN_UPDATE_ROW = 1) OR section1 OR section2.
                    if (dictUpdateRulesScript != null)
                    {
                        dictUpdateRulesScript += "        OR" + Environment.NewLine;
                    }
                    //Это должен быть экземпляр репликации!!. tableName = {2}
                    RepTable repTableLinked = repConfig.Parent.RepTableByName(linkedTable.TableName);

                    //Во первых можно, только один раз. Так как сохраненная "ссылка/локальный ключ" может быть только одна.
                    //Во вторых оно должно быть, так как это подчиненный документ!

                    string currentSection = sectionForMaster;
                    // With a global key the marker is replaced by a "not yet in our table AND"
                    // condition; Replace runs before String.Format, so the inserted {0} and {6}
                    // are filled by the same Format call.
                    if (linkedTable.IsMaster)
                    {
                        if (String.IsNullOrEmpty(repTable.PrimaryKeyGlobal))
                        {
                            currentSection = sectionForNotMaster;
                        }
                        else
                        {
                            //То первый раз его импортируем, если локального ключа там нет
                            currentSection = sectionForNotMaster.Replace(
                                "/* REPLACE_SECTION */", @"(TAB.{6} NOT IN (SELECT O.{6} FROM {0} O))
                AND");
                        }
                    }

                    String filterOnlyImported = String.Empty;
                    if (linkedTable.IsMaster)
                    {
                        // For master links only, logged rows must also be flagged IS_IMPORTED,
                        // i.e. already written by the linked table's own import.
                        filterOnlyImported = "AND NDE.IS_IMPORTED = 1";
                    }

                    // Placeholder map: {0} our table, {1} our column, {2} linked table, {3} linked
                    // column, {4} linked temp table, {5} linked global key, {6} our global key,
                    // {7} the IS_IMPORTED filter.
                    dictUpdateRulesScript +=
                        String.Format(
                            currentSection,
                            repTable.TableName,
                            linkedTable.OurTableColumnName,
                            linkedTable.TableName,
                            linkedTable.LinkedTableColumnName,
                            repTableLinked.TempTable,
                            repTableLinked.PrimaryKeyGlobal,
                            repTable.PrimaryKeyGlobal,
                            filterOnlyImported);
                }

            }

            return dictUpdateRulesScript;
        }

        private String InsertAffectedRow(Boolean locBroadcastChanges, Boolean locBroadcastAudit, RepTable repTable, String intention)
        {

            if (locBroadcastChanges || locBroadcastAudit)
            {
                return String.Format(@"
{0}IF @BROADCAST_CHANGES_FROM_PERIFERIA = 1 OR @BROADCAST_TO_AUDITOR = 1 
{0}    INSERT @AFFECTED_ROW (ID_ROW_GLOBAL) SELECT @{1}", intention, repTable.PrimaryKeyGlobal);
            }
            return String.Empty;
        }

        private String CheckRowExists(RepTable repTable)
        {
            StringBuilder sb = new StringBuilder();
            if ((repTable.TableImportType == ETableImportType.UpdateInsert) || (repTable.TableImportType == ETableImportType.DeleteUpdateInsert))
            {
                String whereScript = String.Empty;
                if (!String.IsNullOrEmpty(repTable.ScriptImportUpdateExpr))
                {
                    // A custom ScriptImportUpdateExpr replaces the default match on the global
                    // key; the same choice is made in ScriptCompareColumns and ScriptUpdate, so
                    // all three agree on what "the same row" means.
                    whereScript = String.Format(@"                AND {0}
", repTable.ScriptImportUpdateExpr);
                }
                else
                {
                    whereScript = String.Format(@"                AND T.{0} = @{0}
", repTable.PrimaryKeyGlobal);

                }

                sb.Append(String.Format(@"
    -- есть ли строка с таким кодом
    IF EXISTS(SELECT * FROM {0} T WHERE 1 = 1
{1}
            )
        SET @ROW_EXISTS = 1
    ELSE
        SET @ROW_EXISTS = 0
", repTable.TableName, whereScript));
            }
            return sb.ToString();

        }

        /// <summary>
        /// Writes local/remote key pairs into DBO.REPL_{table}$MAP for this session; the cursor
        /// lookups and batch subqueries of referencing tables later read ID_ROW_LOCAL from it.
        /// </summary>
        private void ScriptInsertRef(StringBuilder sb, RepTable repTable)
        {
            if (!repTable.CreateReplaceRefTable)
                return;

            RepTableField rtFldst = repTable.GetRepTableField(repTable.PrimaryKeyGlobal);
            // Without a global key field and without a mapping expression there is nothing to join
            // temp and real rows on, so no mapping is written.
            if (rtFldst == null && String.IsNullOrEmpty(repTable.ScriptImportMappingExpr))
                return;

            sb.AppendLine("");

            var tableNameStatement = String.Format("DBO.REPL_{0}$MAP", repTable.TableName);
            sb.AppendFormat("INSERT INTO {0} (ID_ROW_LOCAL, ID_ROW_REMOTE, ID_REPLICATION_SESSION)\r\n",
            tableNameStatement);

            // Both ids come from the PrimaryKeyLocal column: TAB1 is the real table and TAB2 the
            // temp table, so ID_ROW_REMOTE is the value the sender had in that column.
            sb.AppendFormat("    SELECT TAB1.{0}, TAB2.{0}, @ID_REPLICATION_SESSION_PARAM FROM {1} TAB1\r\n", repTable.PrimaryKeyLocal, repTable.TableName);

            if (!String.IsNullOrEmpty(repTable.ScriptImportMappingExpr))
            {
                sb.AppendFormat("    INNER JOIN {0} TAB2 ON {1}\r\n",
                            repTable.TempTable,
                            repTable.ScriptImportMappingExpr);
            }
            else
            {
                sb.AppendFormat("    INNER JOIN {0} TAB2 ON TAB1.{1} = TAB2.{1}\r\n", repTable.TempTable, repTable.PrimaryKeyGlobal);
            }
        }

        /// <summary>
        /// Emits DECLARE statements for the $LOC variables when isDeclare is true, otherwise the
        /// per-row lookups that fill them; both walk refDict, so InitializeList must have run
        /// first.
        /// </summary>
        private void ScriptCalculateRefByRow(StringBuilder sb,
          Boolean isDeclare,
          RepTable repTable
        )
        {
            if (repTable.TableRefs.Count == 0)
            {
                return;
            }

            if (isDeclare && refDict.Count > 0)
            {
                sb.AppendLine("--Переменные для локальных ключей");
                foreach (RepTableRef rtRef in refDict.Values)
                {
                    RepTableField rtField = repTable.GetRepTableField(rtRef.KeyFieldLocal, true);

                    sb.AppendFormat("DECLARE @{0}$LOC {1}\r\n", rtField.Name, rtField.SqlType());
                }
            }
            else
                if (refDict.Count > 0)
                {
                    foreach (RepTableRef rtRef in refDict.Values)
                    {
                        // Reference ID_A to remote table B reads @ID_A$LOC from DBO.REPL_B$MAP
                        // where ID_ROW_REMOTE = @ID_A and the session matches.
                        String mappingTableName = String.Format("DBO.REPL_{0}$MAP", rtRef.TableNameRemote);

                        // The reset makes a missing mapping leave NULL instead of the previous
                        // row's value, since SELECT @var = ... keeps the old value when no row
                        // matches.
                        sb.AppendFormat("    SET @{0}$LOC = NULL\r\n", rtRef.KeyFieldLocal);
                        sb.AppendFormat("    SELECT TOP 1 @{0}$LOC = ID_ROW_LOCAL\r\n", rtRef.KeyFieldLocal);
                        sb.AppendFormat("    FROM {0} (NOLOCK) WHERE ID_ROW_REMOTE = @{1} AND ID_REPLICATION_SESSION = @ID_REPLICATION_SESSION_PARAM\r\n",
                            mappingTableName,
                            rtRef.KeyFieldLocal);
                    }
                }
        }

        private void ScriptInsertByRow(StringBuilder sb, RepTable repTable, String dd)
        {
            /* INSERT */
            sb.AppendFormat(dd + "    INSERT INTO {0} (\r\n", repTable.Name);
            foreach (RepTableField rtField in insertList)
            {
                sb.AppendFormat(dd + "        [{0}]", rtField.Name);
                sb.AppendLine(rtField != insertLast ? "," : ")");
            }

            sb.AppendLine(dd + "    VALUES (");
            foreach (RepTableField rtField in insertList)
            {
                String colName = rtField.Name;
                String keyColName = UtilsEx.Key(rtField.Name);

                if (refDict.ContainsKey(keyColName))
                {
                    // A remapped reference column inserts the looked-up local id instead of the
                    // received one.
                    colName = colName + "$LOC";
                }
                sb.AppendFormat(dd + "        @{0}", colName);
                sb.AppendLine(rtField != insertLast ? "," : ")");
            }

            //таблицы, ‘‘контроль нового элемента для обмена справочниками.
            //для некоторых справочников надо было реализовать не тот функционал котоырй принят
            //Для справочника "Бар-коды товаров", новая запись в справочнике не признак, что мы запись из данного
            //изменения должны вставлять в материалы обмена!
            if (!repConfig.IsSnapshot && repTable.LogNewRowId)
            {
                // @@ERROR is reset by the next statement, so it is saved right after the INSERT
                // for the IS_IMPORTED update at the end of the loop body.
                sb.AppendLine("            SET @ERROR_ON_UPD_INS_ROW = @@ERROR");
            }

        }

        private void ScriptCompareColumns(StringBuilder sb, RepTable repTable)
        {
            // Starting with (1 = 2 makes the test false when updateList is empty, and each column
            // adds one OR difference term.
            sb.AppendFormat(@"
    IF @ROW_EXISTS = 1 BEGIN
        -- строка есть; если данные разные - обновить
        IF EXISTS(
            SELECT * FROM {0} T WHERE (1 = 2
", repTable.TableName);
            //updateList
            foreach (RepTableField rtField in updateList)
            {
                String colName = rtField.Name;
                String keyColName = UtilsEx.Key(rtField.Name);

                if (refDict.ContainsKey(keyColName))
                {
                    colName = colName + "$LOC";
                }
                // Both sides fall back to the same SqlIsNullValue substitute, so NULL against NULL
                // counts as equal and NULL against a value as different.
                sb.AppendFormat("                OR ISNULL(T.[{0}], {1}) != ISNULL(@{2}, {1})\r\n",
                    rtField.Name,
                    rtField.SqlIsNullValue(),
                    colName);
            }

            sb.AppendLine("                )");

            if (!String.IsNullOrEmpty(repTable.ScriptImportUpdateExpr))
            {
                sb.AppendFormat("                AND {0}\r\n", repTable.ScriptImportUpdateExpr);

            }
            else
            {
                sb.AppendFormat("                AND T.{0} = @{0}\r\n", repTable.PrimaryKeyGlobal);
            }

            if (!String.IsNullOrEmpty(repTable.DateModifiedColumn))
            {
                // With a modification date column only an incoming row with a newer date
                // overwrites; missing dates count as 1900-01-01.
                sb.AppendFormat("                AND ISNULL(T.{0}, '1900-01-01') < ISNULL(@{0}, '1900-01-01')\r\n", repTable.DateModifiedColumn);
            }

            if (!repConfig.IsSnapshot)
            {
                sb.Append("                AND @CAN_UPDATE_ROW = 1\r\n");
            }

            sb.Append(@"                ) 
        BEGIN");
        }

        /// <summary>
        /// Emits the UPDATE of all updateList columns from the row variables; it runs inside the
        /// BEGIN opened by ScriptCompareColumns.
        /// </summary>
        private void ScriptUpdate(StringBuilder sb, RepTable repTable)
        {
            /* UPDATE */
            sb.AppendLine("            UPDATE T SET");
            String pkf = UtilsEx.Key(repTable.PrimaryKeyGlobal);

            foreach (RepTableField rtField in updateList)
            {
                String colName = rtField.Name;
                String keyColName = UtilsEx.Key(rtField.Name);

                if (refDict.ContainsKey(keyColName))
                {
                    colName = colName + "$LOC";
                }
                sb.AppendFormat("                T.[{0}] = @{1}", rtField.Name, colName);
                // The last column gets no comma, and the FROM clause follows on the next line.
                sb.AppendLine(rtField != updateLast ? "," : "");
            }

            sb.AppendFormat("            FROM [{0}] T\r\n", repTable.Name);


            if (!String.IsNullOrEmpty(repTable.ScriptImportUpdateExpr))
            {
                sb.AppendFormat("            WHERE {0}\r\n", repTable.ScriptImportUpdateExpr);

            }
            else
            {
                sb.AppendFormat("            WHERE T.{0} = @{0}\r\n", repTable.PrimaryKeyGlobal);

            }

            //таблицы, ‘‘контроль нового элемента для обмена справочниками.
            //для некоторых справочников надо было реализовать не тот функционал котоырй принят
            //Для справочника "Бар-коды товаров", новая запись в справочнике не признак, что мы запись из данного
            //изменения должны вставлять в материалы обмена!
            if (!repConfig.IsSnapshot && repTable.LogNewRowId)
            {
                sb.AppendLine("            SET @ERROR_ON_UPD_INS_ROW = @@ERROR");
            }
        }

        private String DeclareVariable(RepTable repTable)
        {
            Boolean locBroadcastChanges = BroadcastChanges(repTable);
            StringBuilder sb = new StringBuilder();

            foreach (RepTableField rtField in variableList)
            {
                sb.AppendFormat("DECLARE @{0} {1}\r\n", rtField.Name, rtField.SqlType());
            }

            if (repTable.TableRefs.Count > 0)
            {
                sb.AppendLine("");
                ScriptCalculateRefByRow(sb, true, repTable);
            }

            sb.AppendLine("");
            sb.Append(@"
DECLARE @ROW_EXISTS BIT

");

            //таблицы, ‘‘контроль нового элемента для обмена справочниками.
            //для некоторых справочников надо было реализовать не тот функционал котоырй принят
            //Для справочника "Бар-коды товаров", новая запись в справочнике не признак, что мы запись из данного
            //изменения должны вставлять в материалы обмена!
            if (!repConfig.IsSnapshot && repTable.LogNewRowId)
            {
                sb.AppendLine("DECLARE @ERROR_ON_UPD_INS_ROW BIT");
            }
            return sb.ToString();
        }

        /// <summary>
        /// The cursor selects variableList in the same order that ImportRowsByCursor fetches into,
        /// and this order must stay in step; LOCAL FAST_FORWARD gives a read-only forward-only
        /// cursor.
        /// </summary>
        private String DeclareCursor(RepTable repTable)
        {
            StringBuilder sb = new StringBuilder();

            String cursorName = string.Format("[{0}$CURSOR]", repTable.TableAlias);
            if (!repTable.ImportRowsByBatch)
            {
                StringBuilder sbInner = new StringBuilder();
                foreach (RepTableField rtField in variableList)
                {
                    sbInner.AppendFormat("        TAB.[{0}]", rtField.Name);
                    sbInner.AppendLine(rtField != variableLast ? "," : "");
                }

                sb.AppendFormat(
@"DECLARE {0} CURSOR LOCAL FAST_FORWARD
FOR SELECT
{2}FROM {1} TAB
",
 cursorName, repTable.TempTable, sbInner.ToString());
            }
            return sb.ToString();
        }

        /// <summary>
        /// Emits the row loop: fetch into the variables, resolve remapped keys, run the per-row
        /// script, check existence, then insert or compare and update, and close and deallocate the
        /// cursor after the loop.
        /// </summary>
        private String ImportRowsByCursor(RepTable repTable, Boolean locBroadcastChanges, Boolean locBoadcastAudit)
        {
            StringBuilder sb = new StringBuilder();

            String cursorName = string.Format("[{0}$CURSOR]", repTable.TableAlias);

            sb.AppendFormat("OPEN {0}\r\n", cursorName);
            sb.AppendLine("WHILE 1 = 1 BEGIN");
            sb.AppendFormat("    FETCH NEXT FROM {0} INTO\r\n", cursorName);
            foreach (RepTableField rtField in variableList)
            {
                sb.AppendFormat("        @{0}", rtField.Name);
                sb.AppendLine(rtField != variableLast ? "," : "");
            }
            // The loop ends when FETCH no longer returns a row, so an empty temp table runs no
            // body at all.
            sb.AppendLine("    IF @@FETCH_STATUS <> 0 BREAK");

            if (repTable.TableRefs.Count > 0)
            {
                sb.AppendLine("");
                ScriptCalculateRefByRow(sb, false, repTable);
            }

            if (!String.IsNullOrEmpty(repTable.ScriptImportRowBefore))
            {
                sb.AppendLine("");
                sb.Append(repTable.ScriptImportRowBefore);
                sb.AppendLine("");
            }

            sb.Append(CheckRowExists(repTable));

            // Insert-only tables insert every fetched row with no existence test.
            if (repTable.TableImportType == ETableImportType.Insert)
            {
                ScriptInsertByRow(sb, repTable, "");
                sb.Append(InsertAffectedRow(locBroadcastChanges, locBoadcastAudit, repTable, "    "));
            }
            else
            {
                ScriptCompareColumns(sb, repTable);
                sb.AppendLine("");
                ScriptUpdate(sb, repTable);
                sb.Append(InsertAffectedRow(locBroadcastChanges, locBoadcastAudit, repTable, "            "));
                // Closes the IF EXISTS and IF @ROW_EXISTS = 1 blocks opened by
                // ScriptCompareColumns; a row that exists with no differences is neither updated
                // nor inserted.
                sb.Append(@"
        END
    END

    IF @ROW_EXISTS = 0 BEGIN
");
                ScriptInsertByRow(sb, repTable, "    ");
                sb.Append(InsertAffectedRow(locBroadcastChanges, locBoadcastAudit, repTable, "        "));
                sb.AppendLine("    END");
            }

            sb.AppendLine("");

            if (!repConfig.IsSnapshot && repTable.LogNewRowId)
            {
                // Marks the logged new element as imported when the saved error code is 0; the
                // master rule in generateDictionaryUpdateRulesScript filters on this flag.
                sb.AppendFormat(@"        IF @ERROR_ON_UPD_INS_ROW = 0
            UPDATE REPL_IMPORT_NEW_DCT_ELEMENT SET IS_IMPORTED = 1
                WHERE ID_REPLICATION_SESSION = @ID_REPLICATION_SESSION_PARAM
                      AND ROOT_TABLE_NAME = '{0}'
                      AND ID_ROW_GLOBAL = @{1}
", repTable.TableName, repTable.PrimaryKeyGlobal);
            }

            sb.AppendLine("END");

            // The cursor is closed and deallocated after the loop, once all rows are processed.
            sb.AppendFormat("CLOSE {0}\r\n", cursorName);
            sb.AppendFormat("DEALLOCATE {0}\r\n", cursorName);
            return sb.ToString();
        }

        /// <summary>
        /// UpdateInsert and DeleteUpdateInsert use the merge-style script; Insert and any other
        /// value fall through to the plain INSERT ... SELECT.
        /// </summary>
        private String ImportRowsByBatch(RepTable repTable, String locWhereScript, String locImportOrderScript)
        {

            String res;
            switch (repTable.TableImportType)
            {
                case ETableImportType.UpdateInsert:
                case ETableImportType.DeleteUpdateInsert:
                    res = ImportRowsByBatch_UpdateInser(repTable, locWhereScript, locImportOrderScript);
                    break;
                case ETableImportType.Insert:
                default:
                    res = ImportRowsByBatch_Inser(repTable, locWhereScript, locImportOrderScript);
                    break;
            }
            return res;
        }

        /// <summary>
        /// Set-based insert of all filtered temp rows; remapped reference columns get a correlated
        /// subquery into the remote table's $MAP, and a missing mapping yields NULL.
        /// </summary>
        private String ImportRowsByBatch_Inser(RepTable repTable, String locWhereScript, String locImportOrderScript)
        {
            StringBuilder sb = new StringBuilder();
            String dd = String.Empty;
            sb.AppendFormat(dd + "INSERT {0} (\r\n", repTable.Name);
            foreach (RepTableField rtField in insertList)
            {
                sb.AppendFormat(dd + "    [{0}]", rtField.Name);
                sb.AppendLine(rtField != insertLast ? "," : ")");
            }

            sb.AppendLine(dd + "SELECT");
            foreach (RepTableField rtField in insertList)
            {
                String fieldValue = String.Format("[{0}]", rtField.Name);
                String fieldName = UtilsEx.Key(rtField.Name);

                if (refDict.ContainsKey(fieldName))
                {
                    RepTableRef rtRef = refDict[fieldName];
                    // In T-SQL, [col] = (subquery) in a select list names the column, so the
                    // SELECT output lines up with the INSERT column list.
                    fieldValue = String.Format(
                        "[{0}] = (" + @"
        SELECT TOP 1 ID_ROW_LOCAL FROM DBO.REPL_{1}$MAP MAP (NOLOCK)
        WHERE MAP.ID_ROW_REMOTE = TAB.[{2}] AND MAP.ID_REPLICATION_SESSION = @ID_REPLICATION_SESSION_PARAM)",
                        rtField.Name,
                        rtRef.TableNameRemote,
                        rtRef.KeyFieldLocal);
                }
                else
                {
                    fieldValue = String.Format("[{0}]", rtField.Name);
                }
                sb.AppendFormat(dd + "    {0}", fieldValue);
                sb.AppendLine(rtField != insertLast ? "," : "");
            }
            sb.AppendFormat(dd + "FROM {0} TAB", repTable.TempTable);
            sb.AppendLine("");
            sb.Append(locWhereScript);
            sb.Append(locImportOrderScript);

            return sb.ToString();

        }

        /// <summary>
        /// Returns TAB.[field] unchanged, or an alias = subquery that reads the local id from the
        /// remote table's $MAP when the field is a remapped reference.
        /// </summary>
        private String GetRemoteFieldValue(RepTable repTable, String locFieldName)
        {
            String locFieldValue = String.Format("TAB.[{0}]", locFieldName);

            if (refDict.Count > 0)
            {
                foreach (RepTableRef rtRef in refDict.Values)
                {
                    if (UtilsEx.Key(locFieldName) == UtilsEx.Key(rtRef.KeyFieldLocal))
                    {
                        String mappingTableName = String.Format("DBO.[REPL_{0}$MAP]", rtRef.TableNameRemote);
                        StringBuilder sbTemp = new StringBuilder();
                        sbTemp.AppendFormat("[{0}] = (", rtRef.KeyFieldLocal);
                        sbTemp.AppendFormat(" SELECT TOP 1 ID_ROW_LOCAL", rtRef.KeyFieldLocal);
                        sbTemp.AppendFormat(" FROM {0} WITH(NOLOCK) WHERE ID_ROW_REMOTE = TAB.[{1}] AND ID_REPLICATION_SESSION = @ID_REPLICATION_SESSION_PARAM )",
                            mappingTableName, rtRef.KeyFieldLocal);

                        locFieldValue = sbTemp.ToString();
                        break;
                    }
                }
            }

            return locFieldValue;
        }

        /// <summary>
        /// Join condition between the CTE rows (TAB) and the real table (T): the custom update
        /// expression if set, else equal global keys.
        /// </summary>
        private String GetRemoteToLocalRelation(RepTable repTable)
        {
            String locScriptExpression = String.Empty;
            if (!String.IsNullOrEmpty(repTable.ScriptImportUpdateExpr))
            {
                locScriptExpression = String.Format(" {0}\r\n", repTable.ScriptImportUpdateExpr);
            }
            else
            {
                locScriptExpression = String.Format(" T.[{0}] = TAB.[{0}]\r\n", repTable.PrimaryKeyGlobal);
            }
            return locScriptExpression;
        }

        private String ImportRowsByBatch_UpdateInser(RepTable repTable, String locWhereScript, String locImportOrderScript)
        {
            Boolean locBroadcastChanges = BroadcastChanges(repTable);
            StringBuilder sb = new StringBuilder();
            String dd = String.Empty;

            sb.AppendFormat(@" 
---------------------------------------------------------------------------------------------------
-- сохраняю id записи которая была обновлена/добавлена
---------------------------------------------------------------------------------------------------
DECLARE @RowChanged TABLE (ID_ROW_GLOBAL uniqueidentifier, UpdatedInserted int) ");
            sb.AppendLine("");

            // Existence is always decided by the global key here, even when ScriptImportUpdateExpr
            // drives the UPDATE join.
            sb.AppendFormat(@" 
UPDATE TAB SET IS_ROW_EXISTS = 1
    FROM 
        [{0}] TAB
        INNER JOIN [{1}] T ON  T.[{2}] = TAB.[{2}] ", repTable.TempTable, repTable.TableName, repTable.PrimaryKeyGlobal);
            sb.AppendLine("");

            sb.AppendFormat(@"
---------------------------------------------------------------------------------------------------
-- обновление таблицы 
---------------------------------------------------------------------------------------------------
;WITH tREMOTE AS
(
    SELECT
");
            foreach (RepTableField rtField in variableList)
            {
                sb.AppendFormat("        " + GetRemoteFieldValue(repTable, rtField.Name));
                sb.AppendLine(rtField != variableLast ? "," : "");
            }
            sb.AppendLine("");
            sb.AppendFormat("        FROM [{0}] TAB ", repTable.TempTable);
            sb.AppendLine("");
            // locWhereScript already begins with WHERE, so the AND line below can follow it
            // directly; with no filter WHERE 1=1 takes its place.
            if (!String.IsNullOrEmpty(locWhereScript))
            {
                sb.AppendLine("");
                sb.AppendFormat("        " + locWhereScript);
            }
            else
            {
                sb.AppendLine("WHERE 1=1");
            }
            sb.AppendLine("        AND TAB.IS_ROW_EXISTS = 1");

            sb.AppendFormat(@")
UPDATE T SET 
");
            foreach (RepTableField rtField in updateList)
            {
                sb.AppendFormat(dd + "    T.[{0}] = TAB.[{0}]", rtField.Name);
                sb.AppendLine(rtField != updateLast ? "," : "");
            }

            // Updated keys are captured only when the table has a global key.
            if (!string.IsNullOrEmpty(repTable.PrimaryKeyGlobal))
            {
                sb.AppendFormat(@" 
    OUTPUT 
        INSERTED.[{0}], 1 INTO @RowChanged (ID_ROW_GLOBAL, UpdatedInserted)            
                ", repTable.PrimaryKeyGlobal);
            }

            sb.AppendFormat(@" 
    FROM 
        tREMOTE TAB
        INNER JOIN [{0}] T ON {1}
    WHERE 1=1", repTable.TableName, GetRemoteToLocalRelation(repTable));

            sb.AppendLine("");
            if (!String.IsNullOrEmpty(repTable.DateModifiedColumn))
            {
                sb.AppendFormat("        AND ISNULL(T.{0}, '1900-01-01') < ISNULL(TAB.{0}, '1900-01-01')\r\n", repTable.DateModifiedColumn);
            }

            // As in the cursor path, in general mode only updates allowed by @CAN_UPDATE_ROW are
            // applied.
            if (!repConfig.IsSnapshot)
            {
                sb.Append("        AND @CAN_UPDATE_ROW = 1\r\n");
            }
            //chesksum
            sb.AppendFormat(@"        AND 
        (
            CHECKSUM
            (");
            sb.AppendLine("");
            foreach (RepTableField rtField in updateList)
            {
                sb.AppendFormat(dd + "                TAB.[{0}]", rtField.Name);
                sb.AppendLine(rtField != updateLast ? "," : "");
            }

            sb.AppendFormat(@"            )
            <>
            CHECKSUM
            (
");

            foreach (RepTableField rtField in updateList)
            {
                sb.AppendFormat(dd + "                T.[{0}]", rtField.Name);
                sb.AppendLine(rtField != updateLast ? "," : "");
            }

            sb.AppendFormat(@"            )
        )
");
            // The second CTE selects the same columns, limited to rows flagged as not yet present,
            // so each temp row goes to at most one of the two statements.
            sb.AppendFormat(@"
---------------------------------------------------------------------------------------------------
-- добавление новых данных
---------------------------------------------------------------------------------------------------
;WITH tREMOTE AS
(
    SELECT
");
            foreach (RepTableField rtField in variableList)
            {
                sb.AppendFormat("        " + GetRemoteFieldValue(repTable, rtField.Name));
                sb.AppendLine(rtField != variableLast ? "," : "");
            }
            sb.AppendLine("");
            sb.AppendFormat("        FROM [{0}] TAB ", repTable.TempTable);
            sb.AppendLine("");
            if (!String.IsNullOrEmpty(locWhereScript))
            {
                sb.AppendLine("");
                sb.AppendFormat("        " + locWhereScript);
            }
            else
            {
                sb.AppendLine("WHERE 1=1");
            }
            sb.AppendLine("        AND TAB.IS_ROW_EXISTS = 0");

            sb.AppendFormat(@" 
)
INSERT INTO [{0}] 
    (", repTable.TableName);
            sb.AppendLine("");

            foreach (RepTableField rtField in insertList)
            {
                sb.AppendFormat(dd + "        [{0}]", rtField.Name);
                // The last column closes the INSERT column list on a new line.
                sb.AppendLine(rtField != insertLast ? "," : "\n    )");
            }

            sb.AppendFormat(@" 
    OUTPUT 
        INSERTED.[{0}],2 INTO @RowChanged (ID_ROW_GLOBAL,UpdatedInserted)",
 repTable.PrimaryKeyGlobal);

            sb.AppendLine("");
            sb.AppendLine("");
            sb.AppendFormat(@"    SELECT");
            sb.AppendLine("");

            foreach (RepTableField rtField in insertList)
            {
                sb.AppendFormat(dd + "        TAB.[{0}]", rtField.Name);
                sb.AppendLine(rtField != insertLast ? "," : "");
            }

            sb.AppendFormat(@"    
        FROM 
            tREMOTE TAB
            
        WHERE 1=1");
            sb.AppendLine("");
            sb.AppendLine("");
            sb.AppendFormat(@"
---------------------------------------------------------------------------------------------------
-- Постзагрузочные действия
---------------------------------------------------------------------------------------------------");

            if (locBroadcastChanges)
            {
                // Adds the updated and inserted keys to @AFFECTED_ROW on top of the keys already
                // recorded before the import.
                sb.AppendFormat(@"
IF @BROADCAST_CHANGES_FROM_PERIFERIA = 1
    INSERT @AFFECTED_ROW (ID_ROW_GLOBAL) SELECT ID_ROW_GLOBAL FROM @RowChanged
                ");
            }

            if (!repConfig.IsSnapshot)
            {
                if (repTable.IsDctRootTable || repTable.LogNewRowId)
                {
                    // Only inserted rows (UpdatedInserted = 2) are flagged IS_IMPORTED in the
                    // new-element log; updated rows are left as they are.
                    sb.AppendFormat(@"
UPDATE REPL_IMPORT_NEW_DCT_ELEMENT 
    SET IS_IMPORTED = 1
    WHERE ID_REPLICATION_SESSION = @ID_REPLICATION_SESSION_PARAM
          AND ROOT_TABLE_NAME = '{0}'
          AND ID_ROW_GLOBAL in (SELECT ID_ROW_GLOBAL FROM @RowChanged WHERE UpdatedInserted = 2)
                ", repTable.TableName);
                }
            }

            return sb.ToString();
        }
    }
}
