/*
 * Builds T-SQL scripts that create or alter a stored procedure which marks the rows listed in the
 * caller's temp table #AFFECTED_ROW as prepared for replication. It does this by writing entries
 * into REPLICATION_LOG_ADD. Execute validates the document and dispatches on its trigger type to
 * one of four builders. Each builder fills a fixed SQL template with values from the RepDocument
 * and from the RepTable resolved by its name. Every script creates a stub procedure when none
 * exists and then alters it, with GO between batches, so the script can be rerun but must be run
 * by a tool that splits on GO.
 */
using System;
using System.Data.SqlClient;
using System.Text;

namespace ReplicationLib.SqlScript
{
    /// <summary>
    /// Holds no fields, so one instance can build scripts for any number of documents; each builder
    /// only returns text and runs nothing against a database.
    /// </summary>
    class ScriptSetPreparedProcedures
    {
        /// <summary>
        /// Сформировать скрипт процедуры подготовки записей таблицы к репликации
        /// </summary>
        /// <param name="doc">документ</param>
        /// <returns>скрипт процедуры</returns>
        public string Execute(RepDocument doc)
        {
            // Runs before the switch, so a document with GenTrigger set and no PrimaryKeyGlobal is
            // rejected for every trigger type, even the REPLICATION_CONFIG case that never reads
            // the document. Among the builders only DocumentProc puts PrimaryKeyGlobal into SQL,
            // inside its state-field check. The message starts with the document's ToString text.
            if (doc.PrimaryKeyGlobal == null && doc.GenTrigger)
                throw new Exception(string.Format("{0}: Не задан ни один ключевой столбец (для триггера)", doc));

            string script;
            // Each listed trigger type maps to one builder; any other value yields an empty string
            // instead of an exception, so a caller writing the result out gets no procedure for
            // it.
            switch (doc.TriggerType)
            {
                case ETriggerType.DICTIONARY_FOR_ALL:
                    script = DictionaryForAllProc(doc);
                    break;
                case ETriggerType.DICTIONARY:
                    script = DictionaryProc(doc);
                    break;
                case ETriggerType.DOCUMENT:
                    script = DocumentProc(doc);
                    break;
                case ETriggerType.REPLICATION_CONFIG:
                    script = ReplicationConfigProc();
                    break;
                default:
                    script = string.Empty;
                    break;
            }

            return script;
        }
        /// <summary>
        /// Builds the procedure for the DICTIONARY_FOR_ALL trigger type. Its SQL branches on
        /// whether this database is the center: the center logs rows that carry a network per
        /// matching network config, then logs the rest once under a single fixed config id, while a
        /// non-center logs each row for every active CENTER or AUDITOR config.
        /// </summary>
        private string DictionaryForAllProc(RepDocument doc)
        {
            // Center branch of the template below: when the network option is on and some affected
            // row has a network, it collects active configs linked to a network that either
            // explicitly export the table while the table has a network-type entry, or qualify
            // because the table has a non-network entry and FN_REPL_CONFIG_IS_DCT_FOR_EXPORT
            // returns 1. Rows are logged for configs whose network equals theirs. That list is
            // then emptied and the network rows are deleted from #AFFECTED_ROW, a change the
            // caller still sees after the call.
            StringBuilder sbSame = new StringBuilder();
            // The table is found through the document's grandparent, and its alias names the
            // procedure, so aliases must differ between tables or one generated script would alter
            // another table's procedure.
            RepTable table = doc.Parent.Parent.RepTableByName(doc.TableName, true);
            // Turns null into an empty string; string.Format also writes a null argument as empty,
            // so ScriptPrepareProcBefore, passed as it is, renders nothing when null.
            string afterProc = string.IsNullOrEmpty(doc.ScriptPrepareProcAfter) ? "" : doc.ScriptPrepareProcAfter;
            string dctNameAlias = string.Format("DBO.REPL_SET_PREPARED_{0}", table.TableAlias);

            // Placeholders: {0} procedure name, {1} table name (only inside SQL comments), {2}
            // table number, {3} before-script, {4} after-script. The procedure first returns when
            // the table is in MV_REPL_DOCUMENT_PREPARED_REPL_TYPE and REPLICATION_TYPE is PREPARED
            // or PREPARED_AUTO. It then runs the before-script and deletes every existing log
            // entry of this table for the affected rows, whatever their config. Example for the
            // center: R1 and R2 are in network N, R3 has none, and config A is on N. R1 and R2 are
            // logged for A and removed, then R3 is logged once under the fixed id when the export
            // function returns 1.
            sbSame.AppendFormat(@"IF OBJECT_ID('{0}') IS NULL EXEC('CREATE PROCEDURE {0} AS RETURN')
GO
ALTER PROCEDURE {0}
    @EXPORT_MODEL nvarchar(100) = NULL,
    @ID_CONTRACTOR_EXCLUDE bigint = NULL
AS
---------------------------------------------------------------------------------------------------
-- DictionaryForAllProc
---------------------------------------------------------------------------------------------------
--готовит к репликации {1}, находящиеся во времянке #AFFECTED_ROW
--#AFFECTED_ROW должна быть создана до вызова процы
--CREATE TABLE #AFFECTED_ROW (ID_ROW_GLOBAL UNIQUEIDENTIFIER, ID_STORE BIGINT, ID_CONTRACTOR BIGINT, ID_REPLICATION_NETWORK UNIQUEIDENTIFIER)

---------------------------------------------------------------------------------------------------
--если справочник готовится к репликации вручную
--и модель репликации одна из (PREPARED_AUTO, PREPARED)
--писать в лог не нужно - выход
---------------------------------------------------------------------------------------------------
IF 
EXISTS(SELECT 1 FROM MV_REPL_DOCUMENT_PREPARED_REPL_TYPE WHERE ID_TABLE = {2})
AND EXISTS(SELECT VALUE FROM SYS_OPTION WHERE CODE = 'REPLICATION_TYPE' AND VALUE IN ('PREPARED_AUTO', 'PREPARED'))
    RETURN

{3}

---------------------------------------------------------------------------------------------------
-- Удаление логов предыдущих изменений.
---------------------------------------------------------------------------------------------------
DELETE FROM RLA 
    FROM
        REPLICATION_LOG_ADD RLA 
        INNER JOIN #AFFECTED_ROW AFROW ON AFROW.ID_ROW_GLOBAL = RLA.ID_ROW_GLOBAL
    WHERE
        RLA.ID_TABLE = {2} 

---------------------------------------------------------------------------------------------------
-- Получение списка конфигураций - потенциальных получателей данных в рамках сети
---------------------------------------------------------------------------------------------------
DECLARE @FOR_REPLICATION_CONFIG TABLE 
(
    ID_REPLICATION_CONFIG UNIQUEIDENTIFIER, 
    ID_CONTRACTOR_GLOBAL UNIQUEIDENTIFIER, 
    ID_REPLICATION_NETWORK UNIQUEIDENTIFIER
)

---------------------------------------------------------------------------------------------------
-- если МЫ - центр, 
-- подготовить данные, вначале для групп, и затем для всех участников (не групп), 
-- т.е. ID_REPLICATION_CONFIG = '00000000-0000-0000-0000-000000000000'
-- иначе: подготовить данные для всех участников, у которых модель экспорта = 'Центр' или 'Аудит'
---------------------------------------------------------------------------------------------------
DECLARE @REPL_CONFIG_IS_DCT_FOR_EXPORT int 
SET @REPL_CONFIG_IS_DCT_FOR_EXPORT = DBO.FN_REPL_CONFIG_IS_DCT_FOR_EXPORT({2})

IF DBO.REPL_REPL_CONFIG_SELF_IS_CENTER() = 1
BEGIN
    ---------------------------------------------------------------------------------------------------
    -- МЫ - центр
    ---------------------------------------------------------------------------------------------------

    -- Подготовка записей, отправляемых в рамках сети
    ---------------------------------------------------------------------------------------------------
    IF 
    dbo.FN_GET_SYS_OPTION_USE_REPLICATION_NETWORK() = 1 -- Включен ли функционал рассылки группам 
    AND 
    EXISTS(SELECT * FROM #AFFECTED_ROW WHERE ID_REPLICATION_NETWORK IS NOT NULL)
    BEGIN
        DECLARE @IsExistsIdTable8HasNetwork bit
        SET @IsExistsIdTable8HasNetwork = CASE WHEN EXISTS(SELECT * FROM MV_REPLICATION_DOCUMENT_TYPE WHERE ID_TABLE = {2} AND IS_REPLICATION_NETWORK = 1) THEN 1 ELSE 0 END

        DECLARE @IsExistsIdTable8HasNotNetwork bit
        SET @IsExistsIdTable8HasNotNetwork = CASE WHEN EXISTS(SELECT * FROM MV_REPLICATION_DOCUMENT_TYPE WHERE ID_TABLE = {2} AND IS_REPLICATION_NETWORK = 0) THEN 1 ELSE 0 END


        -- получение id конфигураций активных сетей репликации
        INSERT @FOR_REPLICATION_CONFIG(ID_REPLICATION_CONFIG, ID_REPLICATION_NETWORK )
            SELECT DISTINCT RC.ID_REPLICATION_CONFIG, RNW.ID_REPLICATION_NETWORK 
                FROM 
                    REPLICATION_CONFIG RC 
                    INNER JOIN REPLICATION_NETWORK RNW ON RNW.ID_REPLICATION_CONFIG = RC.ID_REPLICATION_CONFIG
                WHERE 
                    RC.IS_ACTIVE = 1 
                    AND 
                    (
                        (                        
                            @IsExistsIdTable8HasNetwork = 1
                            AND 
                            EXISTS
                            (
                                SELECT * 
                                    FROM REPLICATION_CONFIG_TABLE RCT 
                                    WHERE RCT.ID_REPLICATION_CONFIG = RC.ID_REPLICATION_CONFIG AND RCT.ID_TABLE = {2} AND RCT.EXPORT = 1 
                            )
                        )
                        OR
                        (
                            @IsExistsIdTable8HasNotNetwork = 1
                            AND 
                            @REPL_CONFIG_IS_DCT_FOR_EXPORT = 1
                        )
                    )

        -- логирование строк справочников только тех, у которых указана сетевая принадлежность
        INSERT REPLICATION_LOG_ADD (ID_ROW_GLOBAL, ID_TABLE, STATUS, ID_REPLICATION_CONFIG, DATE_OP)
            SELECT DISTINCT AFROW.ID_ROW_GLOBAL, {2}, 'ГКР', FRC.ID_REPLICATION_CONFIG, GETDATE()
                FROM 
                    #AFFECTED_ROW AFROW
                    INNER JOIN @FOR_REPLICATION_CONFIG FRC ON FRC.ID_REPLICATION_NETWORK = AFROW.ID_REPLICATION_NETWORK
                WHERE 
                    NOT EXISTS 
                    (
                        SELECT 1 
                            FROM REPLICATION_LOG_ADD RLA
                            WHERE RLA.ID_ROW_GLOBAL = AFROW.ID_ROW_GLOBAL 
                                    AND RLA.ID_TABLE = {2}
                                    AND RLA.ID_REPLICATION_CONFIG = '00000000-0000-0000-0000-000000000000'
                    )

        -----------------------------------------------------------------------------------------------
        -- Убрать из вспомогательных таблиц, все что относится к сети (они уже обработаны)
        -----------------------------------------------------------------------------------------------
        DELETE FROM @FOR_REPLICATION_CONFIG 
        DELETE FROM #AFFECTED_ROW WHERE ID_REPLICATION_NETWORK IS NOT NULL
    END


    IF @REPL_CONFIG_IS_DCT_FOR_EXPORT = 1
    BEGIN
        ---------------------------------------------------------------------------------------------------
        -- Писать в лог, только если справочник настроен для экспорта.
        ---------------------------------------------------------------------------------------------------
        INSERT REPLICATION_LOG_ADD (ID_ROW_GLOBAL, ID_TABLE, STATUS, ID_REPLICATION_CONFIG, DATE_OP)
            SELECT DISTINCT AFROW.ID_ROW_GLOBAL, {2}, 'ГКР', '00000000-0000-0000-0000-000000000000', GETDATE()
                FROM #AFFECTED_ROW AFROW
                WHERE 
                    NOT EXISTS 
                    (
                        SELECT 1 
                            FROM REPLICATION_LOG_ADD RLA
                            WHERE RLA.ID_ROW_GLOBAL = AFROW.ID_ROW_GLOBAL 
                                  AND RLA.ID_TABLE = {2}
                                  AND RLA.ID_REPLICATION_CONFIG = '00000000-0000-0000-0000-000000000000'
                    )
    END
END
ELSE 
BEGIN
    ---------------------------------------------------------------------------------------------------
    -- МЫ - не центр 
    ---------------------------------------------------------------------------------------------------
    -- для кого подготовить записи справочника
    ---------------------------------------------------------------------------------------------------
    INSERT @FOR_REPLICATION_CONFIG(ID_REPLICATION_CONFIG)
        SELECT DISTINCT ID_REPLICATION_CONFIG
            FROM 
                REPLICATION_CONFIG RC
                INNER JOIN CONTRACTOR C ON C.ID_CONTRACTOR_GLOBAL = RC.ID_CONTRACTOR_GLOBAL
            WHERE 
                RC.IS_ACTIVE = 1 
                AND RC.IS_SELF = 0 
                AND RC.EXPORT_MODEL IN ('CENTER','AUDITOR') -- Отправляем СТРОГО в ЦО и Аудитору (без осуществления контроля NETWORK).
                AND @REPL_CONFIG_IS_DCT_FOR_EXPORT = 1
                AND (
                        @ID_CONTRACTOR_EXCLUDE IS NULL
                        OR                 
                        C.ID_CONTRACTOR <> @ID_CONTRACTOR_EXCLUDE
                    )

    -- из изменившихся обновить в логе те, которые в логе уже есть
    UPDATE RLA
        SET 
            RLA.STATUS = 'ГКР', 
            RLA.DATE_OP = GETDATE()
        FROM 
            REPLICATION_LOG_ADD RLA
            INNER JOIN #AFFECTED_ROW AFROW ON RLA.ID_ROW_GLOBAL = AFROW.ID_ROW_GLOBAL AND RLA.ID_TABLE = {2}
            INNER JOIN @FOR_REPLICATION_CONFIG FRC ON RLA.ID_REPLICATION_CONFIG = FRC.ID_REPLICATION_CONFIG
        WHERE
            RLA.STATUS <> 'ГКР'

    -- вставить из изменившихся в лог те, которых в логе нет
    INSERT INTO REPLICATION_LOG_ADD (ID_ROW_GLOBAL, ID_TABLE, STATUS, ID_REPLICATION_CONFIG, DATE_OP)
        SELECT DISTINCT AFROW.ID_ROW_GLOBAL, {2}, 'ГКР', FRC.ID_REPLICATION_CONFIG, GETDATE()
            FROM #AFFECTED_ROW AFROW, @FOR_REPLICATION_CONFIG FRC
            WHERE 
                NOT EXISTS
                ( 
                    SELECT 1 
                        FROM REPLICATION_LOG_ADD RLA
                        WHERE 
                            RLA.ID_ROW_GLOBAL = AFROW.ID_ROW_GLOBAL 
                            AND RLA.ID_TABLE = {2}
                            AND RLA.ID_REPLICATION_CONFIG = FRC.ID_REPLICATION_CONFIG 
                )    
END

{4}

RETURN
GO
", dctNameAlias, table.TableName, doc.TableNumber, doc.ScriptPrepareProcBefore, afterProc);
            // In the non-center branch, recipients are active, non-self CENTER or AUDITOR configs,
            // and only when FN_REPL_CONFIG_IS_DCT_FOR_EXPORT returns 1; networks are not checked,
            // and a NULL @ID_CONTRACTOR_EXCLUDE keeps every contractor. Existing entries not at
            // status 'ГКР' are updated, then the cross join of affected rows and recipients adds
            // the missing ones. For example, 3 rows and 2 recipients give at most 6 entries. The
            // text ends with the after-script, RETURN and GO.
            return sbSame.ToString();
        }
        /// <summary>
        /// Builds the procedure for the DICTIONARY trigger type. Unlike the for-all variant it does
        /// not branch on the center. Recipients are the active, non-self configs whose
        /// REPLICATION_CONFIG_TABLE entry exports this table, minus the excluded contractor, and
        /// each affected row is logged for each recipient.
        /// </summary>
        private string DictionaryProc(RepDocument doc)
        {
            StringBuilder sbSame = new StringBuilder();
            RepTable table = doc.Parent.Parent.RepTableByName(doc.TableName, true);
            string afterProc = string.IsNullOrEmpty(doc.ScriptPrepareProcAfter) ? "" : doc.ScriptPrepareProcAfter;

            string dctNameAlias = string.Format("DBO.REPL_SET_PREPARED_{0}", table.TableAlias);

            // In the template below, the recipient list has one row per config and network: the
            // LEFT JOIN to REPLICATION_NETWORK keeps a config without networks as a single row
            // with a null network, and DISTINCT drops repeats. The exclusion step deletes through
            // an inner join on CONTRACTOR, so when @ID_CONTRACTOR_EXCLUDE is NULL the equality
            // never holds and nothing is removed. Configs without a matching contractor also
            // survive it.
            string sCommentForReplComplete = "";

            #region Вставка записей справочников, отправляемых в рамках сети
            // Formatted on its own with only the table number as {0}, then passed to the main
            // template as {5}. It logs affected rows whose network equals a recipient row's
            // network, then drops network-bearing rows from both tables. When the network option
            // is off nothing is dropped, so configs that have networks stay in the list and
            // receive every affected row in the final cross join.
            sCommentForReplComplete = string.Format(@"
---------------------------------------------------------------------------------------------------
-- Подготовка записей, отправляемых в рамках сети
---------------------------------------------------------------------------------------------------
IF dbo.FN_GET_SYS_OPTION_USE_REPLICATION_NETWORK() = 1 -- Включен ли функционал рассылки группам 
BEGIN
    -----------------------------------------------------------------------------------------------
    -- вставить из изменившихся в лог те, которых в логе нет
    -----------------------------------------------------------------------------------------------
    INSERT INTO REPLICATION_LOG_ADD (ID_ROW_GLOBAL, ID_TABLE, STATUS, ID_REPLICATION_CONFIG, DATE_OP)
        SELECT DISTINCT 
            AFROW.ID_ROW_GLOBAL, {0}, 'ГКР', FRC.ID_REPLICATION_CONFIG, GETDATE()
            FROM 
                #AFFECTED_ROW AFROW 
                INNER JOIN @FOR_REPLICATION_CONFIG FRC ON FRC.ID_REPLICATION_NETWORK = AFROW.ID_REPLICATION_NETWORK
            WHERE 
                NOT EXISTS 
                (
                    SELECT 1 
                        FROM REPLICATION_LOG_ADD RLA
                        WHERE RLA.ID_ROW_GLOBAL = AFROW.ID_ROW_GLOBAL 
                              AND RLA.ID_TABLE = 107 
                              AND RLA.ID_REPLICATION_CONFIG = FRC.ID_REPLICATION_CONFIG
                )

    -----------------------------------------------------------------------------------------------
    -- Убрать из вспомогательных таблиц, все что относится к сети (они уже обработаны)
    -----------------------------------------------------------------------------------------------
    DELETE FROM @FOR_REPLICATION_CONFIG WHERE ID_REPLICATION_NETWORK IS NOT NULL
    DELETE FROM #AFFECTED_ROW WHERE ID_REPLICATION_NETWORK IS NOT NULL
END
                ", doc.TableNumber);
            #endregion

            // Placeholders: {0} procedure name, {1} table name (used only in comments), {2} table
            // number, {3} before-script, {4} after-script, {5} network block. The
            // network block ({5}) runs after old log entries are deleted and before the general
            // insert. It removes network rows from #AFFECTED_ROW, so the final cross join logs
            // only non-network rows. Example: 4 changed rows, 1 of them with a network, and 2
            // non-network configs give 1 network log row plus at most 3 × 2 = 6 general rows.
            // Braces inside the SQL text must stay doubled.
            sbSame.AppendFormat(@"IF OBJECT_ID('{0}') IS NULL EXEC('CREATE PROCEDURE {0} AS RETURN')
GO
---------------------------------------------------------------------------------------------------
ALTER PROCEDURE {0}
    @EXPORT_MODEL nvarchar(100) = NULL,
    @ID_CONTRACTOR_EXCLUDE bigint = NULL
AS
---------------------------------------------------------------------------------------------------
--DictionaryProc:
---------------------------------------------------------------------------------------------------
--Готовит к репликации {1}, находящиеся во времянке #AFFECTED_ROW
--#AFFECTED_ROW должна быть создана до вызова процы
--CREATE TABLE #AFFECTED_ROW (ID_ROW_GLOBAL UNIQUEIDENTIFIER, ID_STORE BIGINT, ID_CONTRACTOR BIGINT, ID_REPLICATION_NETWORK UNIQUEIDENTIFIER)

---------------------------------------------------------------------------------------------------
--Если справочник готовится к репликации вручную и
--модель репликации одна из (PREPARED_AUTO, PREPARED)
--писать в лог не нужно - выход
---------------------------------------------------------------------------------------------------
IF 
EXISTS(SELECT 1 FROM MV_REPL_DOCUMENT_PREPARED_REPL_TYPE WHERE ID_TABLE = {2})
AND EXISTS(SELECT VALUE FROM SYS_OPTION WHERE CODE = 'REPLICATION_TYPE' AND VALUE IN ('PREPARED_AUTO', 'PREPARED'))
    RETURN

{3}

---------------------------------------------------------------------------------------------------
-- Получение списка конфигураций - потенциальных получателей данных
---------------------------------------------------------------------------------------------------
DECLARE @FOR_REPLICATION_CONFIG TABLE (ID_REPLICATION_CONFIG UNIQUEIDENTIFIER, ID_CONTRACTOR_GLOBAL UNIQUEIDENTIFIER, ID_REPLICATION_NETWORK UNIQUEIDENTIFIER)

INSERT @FOR_REPLICATION_CONFIG(ID_REPLICATION_CONFIG, ID_CONTRACTOR_GLOBAL, ID_REPLICATION_NETWORK )
    SELECT DISTINCT RC.ID_REPLICATION_CONFIG, C.ID_CONTRACTOR_GLOBAL, RNW.ID_REPLICATION_NETWORK 
        FROM 
            REPLICATION_CONFIG RC 
            INNER JOIN REPLICATION_CONFIG_TABLE RCT ON RC.ID_REPLICATION_CONFIG = RCT.ID_REPLICATION_CONFIG
            LEFT  JOIN REPLICATION_NETWORK RNW ON RNW.ID_REPLICATION_CONFIG = RC.ID_REPLICATION_CONFIG
            LEFT  JOIN CONTRACTOR C ON C.ID_CONTRACTOR_GLOBAL = RC.ID_CONTRACTOR_GLOBAL
        WHERE 
            RC.IS_ACTIVE = 1 
            AND RCT.EXPORT = 1 
            AND RC.IS_SELF = 0 
            AND RCT.ID_TABLE = {2}
 
---------------------------------------------------------------------------------------------------
-- Удалить тех из списк... которые попадают в исключение.
---------------------------------------------------------------------------------------------------
DELETE FROM FRC
    FROM 
        @FOR_REPLICATION_CONFIG FRC
        INNER JOIN CONTRACTOR C ON C.ID_CONTRACTOR_GLOBAL = FRC.ID_CONTRACTOR_GLOBAL
    WHERE
        C.ID_CONTRACTOR = @ID_CONTRACTOR_EXCLUDE

---------------------------------------------------------------------------------------------------
-- Удаление логов предыдущих изменений.
---------------------------------------------------------------------------------------------------
DELETE FROM RLA 
    FROM
        REPLICATION_LOG_ADD RLA 
        INNER JOIN #AFFECTED_ROW AFROW ON AFROW.ID_ROW_GLOBAL = RLA.ID_ROW_GLOBAL
    WHERE
        RLA.ID_TABLE = {2} 

{5}

---------------------------------------------------------------------------------------------------
-- Добавить в лог новые записи
---------------------------------------------------------------------------------------------------
INSERT INTO REPLICATION_LOG_ADD (ID_ROW_GLOBAL, ID_TABLE, STATUS, ID_REPLICATION_CONFIG, DATE_OP)
    SELECT DISTINCT AFROW.ID_ROW_GLOBAL, {2}, 'ГКР', FRC.ID_REPLICATION_CONFIG, GETDATE()
        FROM #AFFECTED_ROW AFROW, @FOR_REPLICATION_CONFIG FRC
        WHERE 
            NOT EXISTS 
            (
                SELECT 1 
                    FROM REPLICATION_LOG_ADD RLA
                    WHERE RLA.ID_ROW_GLOBAL = AFROW.ID_ROW_GLOBAL 
                            AND RLA.ID_TABLE = 107 
                            AND RLA.ID_REPLICATION_CONFIG = FRC.ID_REPLICATION_CONFIG
            )

{4}

RETURN
GO
", dctNameAlias, table.TableName, doc.TableNumber, doc.ScriptPrepareProcBefore, afterProc, sCommentForReplComplete);
            return sbSame.ToString();
        }
        private string DocumentProc(RepDocument doc)
        {
            StringBuilder sbSame = new StringBuilder();
            RepTable table = doc.Parent.Parent.RepTableByName(doc.TableName, true);

            string dctNameAlias = string.Format("DBO.REPL_SET_PREPARED_{0}", table.TableAlias);

            // The enum member's name becomes a column name in SQL: {3} and {9} join #AFFECTED_ROW
            // with @REPLICATION_CONFIG_STORE on it, so it must name a column present in both, such
            // as ID_STORE or ID_CONTRACTOR. The нет member leaves it null and both filters out.
            string stateFieldNameForProc = null;
            if (doc.FilterColumnForPrepareProc != EFilterColumnForPrepareProc.нет)
            {
                stateFieldNameForProc = doc.FilterColumnForPrepareProc.ToString();
            }

            // This is {3}, appended to the periphery insert. The EXISTS is not tied to the config
            // being inserted, so it admits every periphery config as soon as any affected row
            // shares a store or contractor with any periphery participant. The per-config
            // narrowing happens later, in {9}.
            string addToWhereReplicationConfigStore = null;
            // если stateFieldNameForProc не пустой (т.е. установлена генерация фильтра для подготавливаемых процедур)
            if (!string.IsNullOrEmpty(stateFieldNameForProc))
            {
                addToWhereReplicationConfigStore = string.Format(@"    AND EXISTS(
        -- отправлять для участника репликации, склад или контрагент которого в документе
        SELECT 1 FROM #AFFECTED_ROW AFROW
        INNER JOIN @REPLICATION_CONFIG_STORE RCA ON AFROW.{0} = RCA.{0}
    )", stateFieldNameForProc);
            }

            // This is {9}, added to the log insert, where RC is the alias of
            // @FOR_REPLICATION_CONFIG. AND binds tighter than OR, so a row passes for CENTER or
            // AUDITOR configs, or for a PERIFERIA config whose own stores or contractors include
            // the row's value. Example on ID_STORE: the row has store 5, P1 owns store 5 and P2
            // owns store 7. {3} admits both P1 and P2, and {9} logs the row only for P1. The
            // UPDATE before the insert does not get this filter.
            string addToWhereReplicationConfigStore2 = null;
            if (!string.IsNullOrEmpty(stateFieldNameForProc))
            {
                addToWhereReplicationConfigStore2 = string.Format(@"
    AND (
         (RC.EXPORT_MODEL IN ('CENTER','AUDITOR'))
          OR  
          RC.EXPORT_MODEL = 'PERIFERIA'
                -- документы, склад или контрагент которых принадлежит заданному участнику репликации
            AND AFROW.{0} IN (SELECT RCS.{0}
                                   FROM @REPLICATION_CONFIG_STORE RCS
                                   WHERE RCS.ID_REPLICATION_CONFIG = RC.ID_REPLICATION_CONFIG)
        )", stateFieldNameForProc);
            }

            // These become {7} and {8}: document filter text spliced verbatim after AND into the
            // center and the periphery selects from REPLICATION_CONFIG, where the aliases RC, RCT
            // and C are in scope.
            string inFilter = null;
            string outFilter = null;

            string afterProc = string.IsNullOrEmpty(doc.ScriptPrepareProcAfter) ? "" : doc.ScriptPrepareProcAfter;

            // Whether inFilter and outFilter are null also serves as the flag for building {10},
            // which reuses the raw document text rather than these padded strings.
            if (!string.IsNullOrEmpty(doc.FilterForPrepareProcForCenter))
            {
                inFilter = String.Format("\r\n\tAND {0}\r\n", doc.FilterForPrepareProcForCenter);
            }
            if (!string.IsNullOrEmpty(doc.FilterForPrepareProcForPeriferia))
            {
                outFilter = String.Format("\r\n\tAND {0}\r\n", doc.FilterForPrepareProcForPeriferia);
            }
            // This is {10}, added to the log insert. It joins both filters with OR and puts 1 = 1
            // in place of a missing one. There the same filter text runs with RC meaning
            // @FOR_REPLICATION_CONFIG and AFROW in scope, so a filter must use only names valid
            // both there and in the selects above.
            string outInFilter = null;
            // если один из фильтров или два непустых
            if (inFilter != null || outFilter != null)
            {
                outInFilter = String.Format(@"
	AND 
    (
        {0}
        OR
        {1}
    )
", inFilter != null ? doc.FilterForPrepareProcForCenter : "1 = 1",
    outFilter != null ? doc.FilterForPrepareProcForPeriferia : "1 = 1");
            }

            StringBuilder sbName = new StringBuilder(String.Empty);
            StringBuilder sbSameName = new StringBuilder(String.Empty);
            // This is {5}, run right after the before-script. @IS_PROC becomes 1 only when a
            // REPLICATION_TYPE option has the value PROC or PROC_AUTO; otherwise it stays NULL and
            // the DELETE matches nothing. When it is 1, this table's 'ГКР' entries for the
            // affected rows are removed for every config before the recipients are rebuilt.
            if (!string.IsNullOrEmpty(doc.StateFieldName))
            {
                sbName.AppendFormat(@"
DECLARE @IS_PROC BIT
SELECT @IS_PROC = 1
FROM SYS_OPTION WHERE VALUE IN ('PROC_AUTO', 'PROC') 
    AND CODE='REPLICATION_TYPE'

DELETE RLA FROM REPLICATION_LOG_ADD RLA
WHERE EXISTS (SELECT NULL FROM #AFFECTED_ROW AR
              WHERE AR.ID_ROW_GLOBAL = RLA.ID_ROW_GLOBAL)
    AND RLA.STATUS = 'ГКР'
    AND RLA.ID_TABLE = {0}
    AND @IS_PROC = 1
", doc.TableNumber);
                // This is {4}, used by both the UPDATE and the log insert. With @IS_PROC NULL or 0
                // every row passes; with 1 a row passes only if the source table holds it, matched
                // on PrimaryKeyGlobal, with its state column set to 'PROC' or 'DEL'. Both strings
                // stay empty without StateFieldName, so @IS_PROC is never referenced undeclared.
                sbSameName.AppendFormat(@" AND 
     (
       ISNULL(@IS_PROC, 0) = 0
       OR (@IS_PROC = 1 
           AND EXISTS (SELECT NULL
                       FROM {0} T
                       WHERE T.{1} = AFROW.ID_ROW_GLOBAL
                       AND (T.{2} = 'PROC' OR T.{2} = 'DEL'))
          )
      )
", table.TableName, doc.PrimaryKeyGlobal, doc.StateFieldName);
            }

            string useSetPreparedOnlyWithCenter = null;
            // This is {6}, appended to the periphery insert: when set, periphery configs are added
            // only if this database is the center.
            if (doc.SetPreparedOnlyWithCenter)
            {
                useSetPreparedOnlyWithCenter = @"    AND DBO.REPL_REPL_CONFIG_SELF_IS_CENTER() = 1";
            }

            // Placeholders: {0} name, {1} table name in comments, {2} table number, {3} and {9}
            // store or contractor filters, {4} and {5} state check, {6} center-only flag, {7} and
            // {8} custom filters, {10} combined filter, {11} before-script, {12} after-script. The
            // procedure returns early when no active self config has AP_EXPORT, when the table is
            // missing from MV_REPL_DOCUMENT_PREPARED_REPL_TYPE, or when REPLICATION_TYPE is
            // PREPARED or PREPARED_AUTO outside replication context. @ID_CONTRACTOR_SELF and
            // @SELF_IS_CENTER are declared before {7} and {8}, so filter text can use them.
            sbSame.AppendFormat(@"IF OBJECT_ID('{0}') IS NULL EXEC('CREATE PROCEDURE {0} AS RETURN')
GO
ALTER PROCEDURE {0}
    @EXPORT_MODEL nvarchar(100) = NULL,
    @ID_CONTRACTOR_EXCLUDE bigint = NULL
AS
/*  
    DocumentProc

    готовит к репликации {1}, находящиеся во времянке #AFFECTED_ROW
    #AFFECTED_ROW должна быть создана до вызова процы
    CREATE TABLE #AFFECTED_ROW (ID_ROW_GLOBAL UNIQUEIDENTIFIER, ID_STORE BIGINT, ID_CONTRACTOR BIGINT, ID_REPLICATION_NETWORK UNIQUEIDENTIFIER)

    если документ готовится к репликации вручную и
    способ репликации один из (PREPARED_AUTO, PREPARED)
    писать в лог не нужно - выход,
    за исключением случая, когда процедура вызвана в репликации и способ репликации PREPARED_AUTO
*/
-- Если репликации нет вообще - нечего и готовить
IF NOT EXISTS (SELECT 1 FROM REPLICATION_CONFIG (NOLOCK) WHERE IS_SELF = 1 AND IS_ACTIVE = 1 AND AP_EXPORT IS NOT NULL)
    RETURN
    
-- Если таблицы нет в подготовке - нечего и готовить
IF NOT EXISTS(SELECT 1 FROM MV_REPL_DOCUMENT_PREPARED_REPL_TYPE WHERE ID_TABLE = {2})

-- Если готовим вручную, и ""способ репликации один из (PREPARED_AUTO, PREPARED) писать в лог не нужно - выход"" - нечего и готовить
    OR EXISTS(SELECT VALUE FROM SYS_OPTION WHERE CODE = 'REPLICATION_TYPE' AND VALUE IN ('PREPARED_AUTO', 'PREPARED')
        AND DBO.FN_CONTEXT_REPLICATION_CONTEXT() <> 1)    
    RETURN 
{11}
{5}

DECLARE @ID_CONTRACTOR_SELF BIGINT
SELECT @ID_CONTRACTOR_SELF = C.ID_CONTRACTOR
FROM REPLICATION_CONFIG RC
	INNER JOIN CONTRACTOR C ON RC.ID_CONTRACTOR_GLOBAL = C.ID_CONTRACTOR_GLOBAL
WHERE RC.IS_SELF = 1

DECLARE @SELF_IS_CENTER BIT
SELECT @SELF_IS_CENTER = DBO.REPL_REPL_CONFIG_SELF_IS_CENTER()

-- активые участники репликации с моделью 'PERIFERIA' и их склады
DECLARE @REPLICATION_CONFIG_STORE TABLE (
    ID_REPLICATION_CONFIG UNIQUEIDENTIFIER,
    ID_CONTRACTOR BIGINT,
    ID_STORE BIGINT)

INSERT @REPLICATION_CONFIG_STORE(ID_REPLICATION_CONFIG, ID_CONTRACTOR, ID_STORE)
SELECT RC.ID_REPLICATION_CONFIG, C.ID_CONTRACTOR, S.ID_STORE
FROM CONTRACTOR C
    INNER JOIN STORE S ON S.ID_CONTRACTOR = C.ID_CONTRACTOR
    INNER JOIN REPLICATION_CONFIG RC ON RC.ID_CONTRACTOR_GLOBAL = C.ID_CONTRACTOR_GLOBAL
WHERE RC.IS_ACTIVE = 1 AND RC.EXPORT_MODEL = 'PERIFERIA' 

-- для кого подготовить документы
DECLARE @FOR_REPLICATION_CONFIG TABLE (ID_REPLICATION_CONFIG UNIQUEIDENTIFIER, EXPORT_MODEL VARCHAR(10),
	ID_CONTRACTOR_GLOBAL UNIQUEIDENTIFIER)

-- для центра(ов)
INSERT @FOR_REPLICATION_CONFIG(ID_REPLICATION_CONFIG, EXPORT_MODEL, ID_CONTRACTOR_GLOBAL)
    SELECT DISTINCT RC.ID_REPLICATION_CONFIG, RC.EXPORT_MODEL, RC.ID_CONTRACTOR_GLOBAL
        FROM 
            REPLICATION_CONFIG RC 
            INNER JOIN REPLICATION_CONFIG_TABLE RCT ON RC.ID_REPLICATION_CONFIG = RCT.ID_REPLICATION_CONFIG
            INNER JOIN CONTRACTOR C ON C.ID_CONTRACTOR_GLOBAL = RC.ID_CONTRACTOR_GLOBAL
        WHERE 
            RC.IS_ACTIVE = 1 
            AND RCT.EXPORT = 1 
            AND RC.IS_SELF = 0 
            AND RC.EXPORT_MODEL IN ('CENTER','AUDITOR') 
            AND RCT.ID_TABLE = {2}
            AND (
                    @EXPORT_MODEL IS NULL
                    OR 
                    RC.EXPORT_MODEL = @EXPORT_MODEL
                )
            AND (
                    @ID_CONTRACTOR_EXCLUDE IS NULL
                    OR                 
                    C.ID_CONTRACTOR <> @ID_CONTRACTOR_EXCLUDE
                )

{7}

-- для периферии
INSERT @FOR_REPLICATION_CONFIG(ID_REPLICATION_CONFIG, EXPORT_MODEL, ID_CONTRACTOR_GLOBAL)
    SELECT DISTINCT RC.ID_REPLICATION_CONFIG, RC.EXPORT_MODEL, RC.ID_CONTRACTOR_GLOBAL
        FROM 
            REPLICATION_CONFIG RC 
            INNER JOIN REPLICATION_CONFIG_TABLE RCT ON RC.ID_REPLICATION_CONFIG = RCT.ID_REPLICATION_CONFIG
            INNER JOIN CONTRACTOR C ON C.ID_CONTRACTOR_GLOBAL = RC.ID_CONTRACTOR_GLOBAL
        WHERE 
            RC.IS_ACTIVE = 1 
            AND RCT.EXPORT = 1 
            AND RC.IS_SELF = 0 
            AND RC.EXPORT_MODEL = 'PERIFERIA' 
            AND RCT.ID_TABLE = {2}
            AND (
                    @EXPORT_MODEL IS NULL
                    OR 
                    RC.EXPORT_MODEL = @EXPORT_MODEL
                )
            AND (
                    @ID_CONTRACTOR_EXCLUDE IS NULL
                    OR                 
                    C.ID_CONTRACTOR <> @ID_CONTRACTOR_EXCLUDE
                )

{3}
{6}
{8}


-- из изменившихся обновить в логе те, которые в логе есть
UPDATE RLA
SET RLA.STATUS = 'ГКР', 
    RLA.DATE_OP = GETDATE()
FROM REPLICATION_LOG_ADD RLA
    INNER JOIN #AFFECTED_ROW AFROW 
        ON RLA.ID_ROW_GLOBAL = AFROW.ID_ROW_GLOBAL AND RLA.ID_TABLE = {2} 
    INNER JOIN @FOR_REPLICATION_CONFIG RC 
        ON RLA.ID_REPLICATION_CONFIG = RC.ID_REPLICATION_CONFIG
WHERE 1 = 1 {4}

-- вставить из изменившихся в лог те, которых в логе нет
INSERT INTO REPLICATION_LOG_ADD (ID_ROW_GLOBAL, ID_TABLE, STATUS, ID_REPLICATION_CONFIG, DATE_OP)
SELECT DISTINCT AFROW.ID_ROW_GLOBAL, {2}, 'ГКР', RC.ID_REPLICATION_CONFIG, GETDATE()
FROM #AFFECTED_ROW AFROW, @FOR_REPLICATION_CONFIG RC
WHERE NOT EXISTS(
    SELECT 1 FROM REPLICATION_LOG_ADD RLA
    WHERE RLA.ID_ROW_GLOBAL = AFROW.ID_ROW_GLOBAL AND RLA.ID_TABLE = {2}
        AND RLA.ID_REPLICATION_CONFIG = RC.ID_REPLICATION_CONFIG
    )
{9}
{10}
{4}

{12}
RETURN
GO
", dctNameAlias, table.TableName, doc.TableNumber, addToWhereReplicationConfigStore, sbSameName.ToString(), sbName.ToString(),
    useSetPreparedOnlyWithCenter, inFilter, outFilter, addToWhereReplicationConfigStore2, outInFilter,
    doc.ScriptPrepareProcBefore, afterProc);

            return sbSame.ToString();
        }
        /// <summary>
        /// Builds the procedure for replication configs themselves. It reads no document, has a
        /// fixed name and no parameters, and uses the literal table number 204 throughout.
        /// </summary>
        private string ReplicationConfigProc()
        {
            // On a non-center database the procedure deletes every 'ГКР' entry of table 204, not
            // only the affected ones, and exits. Otherwise it exits when the table is in the
            // prepared view and REPLICATION_TYPE is PREPARED or PREPARED_AUTO, unless it runs in
            // replication context with PREPARED_AUTO. Recipients are active non-self PERIFERIA
            // configs that export the table and whose own id appears as an ID_ROW_GLOBAL. Example:
            // rows A (such a periphery) and B (a center) give recipient A only, and row A is
            // logged for config A.
            string script = "IF OBJECT_ID('DBO.REPL_SET_PREPARED_REPLICATION_CONFIG') IS NULL EXEC('CREATE PROCEDURE DBO.REPL_SET_PREPARED_REPLICATION_CONFIG AS RETURN')\r\n" +
                "GO\r\n" +
                "ALTER PROCEDURE DBO.REPL_SET_PREPARED_REPLICATION_CONFIG\r\n" +
                "AS\r\n" +
                "/*  готовит к репликации REPLICATION_CONFIG, находящиеся во времянке #AFFECTED_ROW\r\n" +
                "    #AFFECTED_ROW должна быть создана до вызова процы\r\n" +
                "    CREATE TABLE #AFFECTED_ROW (ID_ROW_GLOBAL UNIQUEIDENTIFIER, ID_STORE BIGINT, ID_CONTRACTOR BIGINT, ID_REPLICATION_NETWORK UNIQUEIDENTIFIER)\r\n" +
                "*/\r\n\r\n" +
                "-- если контрагент 'МЫ' не центр - удалить из лога подготовленные объекты и выйти\r\n" +
                "DECLARE @SELF_IS_CENTER BIT\r\n" +
                "SELECT @SELF_IS_CENTER = DBO.REPL_REPL_CONFIG_SELF_IS_CENTER()\r\n" +
                "IF @SELF_IS_CENTER = 0 BEGIN\r\n" +
                "    DELETE REPLICATION_LOG_ADD WHERE ID_TABLE = 204 AND STATUS = 'ГКР'\r\n" +
                "    RETURN\r\n" +
                "END\r\n\r\n" +
                "/* если документ готовится к репликации вручную и\r\n" +
                "   способ репликации один из (PREPARED_AUTO, PREPARED)\r\n" +
                "   писать в лог не нужно - выход,\r\n" +
                "\tза исключением случая, когда процедура вызвана в репликации и способ репликации PREPARED_AUTO\r\n*/\r\n" +
                "IF EXISTS(SELECT 1 FROM MV_REPL_DOCUMENT_PREPARED_REPL_TYPE WHERE ID_TABLE = 204)\r\n" +
                "    AND EXISTS(SELECT VALUE FROM SYS_OPTION WHERE CODE = 'REPLICATION_TYPE' AND VALUE IN ('PREPARED_AUTO', 'PREPARED'))\r\n" +
                "\tAND NOT (DBO.FN_CONTEXT_REPLICATION_CONTEXT() = 1 \r\n\t\t\t\tAND EXISTS(SELECT VALUE FROM SYS_OPTION WHERE CODE = 'REPLICATION_TYPE' AND VALUE = 'PREPARED_AUTO'))\r\n" +
                "    RETURN\r\n\r\n" +
                "-- для кого подготовить данные\r\n" +
                "DECLARE @FOR_REPLICATION_CONFIG TABLE (ID_REPLICATION_CONFIG UNIQUEIDENTIFIER, EXPORT_MODEL VARCHAR(10))\r\n\r\n" +
                "-- подготовить только для периферий\r\n" +
                "INSERT @FOR_REPLICATION_CONFIG(ID_REPLICATION_CONFIG)\r\n" +
                "SELECT DISTINCT RC.ID_REPLICATION_CONFIG\r\n" +
                "FROM REPLICATION_CONFIG RC \r\n" +
                "    INNER JOIN REPLICATION_CONFIG_TABLE RCT ON RC.ID_REPLICATION_CONFIG = RCT.ID_REPLICATION_CONFIG\r\n" +
                "    INNER JOIN  #AFFECTED_ROW AFROW ON RC.ID_REPLICATION_CONFIG = AFROW.ID_ROW_GLOBAL\r\n" +
                "WHERE RC.IS_ACTIVE = 1 AND RCT.EXPORT = 1 AND RC.IS_SELF = 0 AND RCT.ID_TABLE = 204\r\n" +
                "    AND RC.EXPORT_MODEL = 'PERIFERIA'\r\n\r\n" +
                "-- из изменившихся обновить в логе те, которые в логе есть\r\n" +
                "UPDATE RLA\r\n" +
                "SET RLA.STATUS = 'ГКР', \r\n" +
                "    RLA.DATE_OP = GETDATE()\r\n" +
                "FROM REPLICATION_LOG_ADD RLA\r\n" +
                "    INNER JOIN #AFFECTED_ROW AFROW \r\n" +
                "        ON RLA.ID_ROW_GLOBAL = AFROW.ID_ROW_GLOBAL AND RLA.ID_TABLE = 204\r\n" +
                "    INNER JOIN @FOR_REPLICATION_CONFIG FRC\r\n" +
                "        ON RLA.ID_REPLICATION_CONFIG = FRC.ID_REPLICATION_CONFIG\r\n\r\n" +
                "-- вставить из изменившихся в лог те, которых в логе нет\r\n" +
                "INSERT INTO REPLICATION_LOG_ADD (ID_ROW_GLOBAL, ID_TABLE, STATUS, ID_REPLICATION_CONFIG, DATE_OP)\r\n" +
                "SELECT DISTINCT AFROW.ID_ROW_GLOBAL, 204, 'ГКР', FRC.ID_REPLICATION_CONFIG, GETDATE()\r\n" +
                "FROM #AFFECTED_ROW AFROW \r\n" +
                "    INNER JOIN @FOR_REPLICATION_CONFIG FRC ON AFROW.ID_ROW_GLOBAL = FRC.ID_REPLICATION_CONFIG\r\n" +
                "WHERE NOT EXISTS(\r\n" +
                "    SELECT * FROM REPLICATION_LOG_ADD RLA\r\n" +
                "    WHERE RLA.ID_ROW_GLOBAL = AFROW.ID_ROW_GLOBAL AND RLA.ID_TABLE = 204\r\n" +
                "    )\r\n\r\n" +
                "RETURN\r\nGO\r\n";

            // The text is concatenated with explicit CRLFs rather than formatted, so braces need
            // no escaping. Each affected row can match only the config with the same id, so the
            // insert's check on row and table alone keeps one entry per row.
            return script;
        }
    }
}
