/*
 * Builds T-SQL deployment text for owner-right transfer in replication: each generator formats a
 * template once per active document of a replication configuration and joins the pieces.
 * GetObjectsProcedures emits one REPL_OWNER_TRANS_<table> procedure per document with
 * EnableOwnerTransfer. GetGeneralProcedure emits REPL_OWNER_TRANS, which fills the
 * #REPL_OTR_SESSION temp table those procedures read and then executes them in document order.
 * Both scripts must therefore come from the same configuration, and the per-table procedures work
 * only when called from inside it. The other generators build a column add/drop script, a timeout
 * reset procedure, a response-parsing procedure and a start-up procedure for the center. All
 * generators except GenerateOtrColumns read documents from the configuration given to the
 * constructor, and none of them executes what it builds.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace ReplicationLib.SqlScript
{
    /// <summary>
    /// Each public method returns script text that uses GO batch separators, so the text is meant
    /// for a client that splits batches on GO rather than a single command execution.
    /// </summary>
    public class REPL_OWNER_TRANS
    {
        /// <summary>
        /// Source of the document list for every generator except GenerateOtrColumns, which loads
        /// its own master configuration from the config file.
        /// </summary>
        private RepConfig fConfig;

        /// <summary>
        /// The config is stored as given, with no check; a null config makes each generator that
        /// calls DocumentsListActive throw on first use.
        /// </summary>
        public REPL_OWNER_TRANS(RepConfig config)
        {
            fConfig = config;
        }

        public string GetObjectsProcedures()
        {
            // Only {0}, {1} and {2} may appear as braces here, because the whole text goes through
            // string.Format; a literal brace would have to be doubled. The inner dynamic UPDATE
            // gets the table name, number and key column at generation time, and only @ID_CFG and
            // @ID_CTG are bound at run time through sp_executesql. For a non-absolute rule with
            // filters F1 and F2, the WHERE ends "... IN (...) AND F1 AND F2"; empty or NULL rule
            // texts are skipped.
            string scriptTemplate = @"
----------------------------------------------------------- 
IF OBJECT_ID('DBO.REPL_OWNER_TRANS_{0}') IS NULL EXEC('CREATE PROCEDURE DBO.REPL_OWNER_TRANS_{0} AS RETURN')
GO
ALTER PROCEDURE DBO.REPL_OWNER_TRANS_{0} (
	@ID_CONTRACTOR_FROM_GLOBAL UNIQUEIDENTIFIER,
	@ID_CONTRACTOR_TO_GLOBAL UNIQUEIDENTIFIER,
	@ID_REPL_CONFIG_FROM UNIQUEIDENTIFIER,
	@ID_REPL_CONFIG_TO UNIQUEIDENTIFIER
	)
AS
BEGIN
	DECLARE @TRANS BIT
	DECLARE @TRANS_ABS BIT
	DECLARE @ID_OTR2C UNIQUEIDENTIFIER

	SET @TRANS = 0

	SELECT @TRANS = TRANS, @TRANS_ABS = TRANS_ABS, @ID_OTR2C = ID_OWNER_TRANS_RULE_2_CONTRACTOR
	FROM OWNER_TRANS_RULE_2_CONTRACTOR
	WHERE ID_REPLICATION_CONFIG_FROM = @ID_REPL_CONFIG_FROM
		AND ID_REPLICATION_CONFIG_TO = @ID_REPL_CONFIG_TO
		AND ID_TABLE = {1}

    -- если передача включена, но нет объектов этого типа в сессии, не надо ничего делать
    IF (@TRANS = 1) AND NOT EXISTS (SELECT * FROM #REPL_OTR_SESSION WHERE ID_TABLE = {1})
        SET @TRANS = 0   
	
	-- если права по этому типу объекта в принципе передаём
	IF(@TRANS = 1)
	BEGIN
		-- определяем базовый скрипт
		DECLARE @UPDATESCRIPT NVARCHAR(4000)
		SET @UPDATESCRIPT = 
		N'
UPDATE TOBJ
SET
	TOBJ.ID_ROW_OWNER_TO = @ID_CTG,
	TOBJ.DATE_OWNER_TRANS_BEGIN = GETDATE()
FROM {0} TOBJ
WHERE
TOBJ.ID_ROW_OWNER = @ID_CFG AND TOBJ.{2} IN
(
	SELECT RSI.ID_ROW_GLOBAL
	FROM #REPL_OTR_SESSION RSI
	WHERE RSI.ID_TABLE =  {1}
)
		'
        DECLARE @PARAMDEF NVARCHAR(500)
        SET @PARAMDEF = N'@ID_CFG UNIQUEIDENTIFIER, @ID_CTG UNIQUEIDENTIFIER'
		-- если передача не абсолютная, добавляем фильтры допусловий
		IF (@TRANS_ABS = 0)
		BEGIN
			DECLARE @FILTER VARCHAR(8000)
			SET @FILTER = ''
			-- курсор по всем допусловиям, которые относятся к передаче по нашему типу объекта
			DECLARE @ONEFILTER VARCHAR(8000)
			DECLARE EXPRCUR CURSOR LOCAL FAST_FORWARD FOR
			SELECT OTR.SQLTEXT
			FROM OWNER_TRANS_RULE OTR
			WHERE OTR.ID_OWNER_TRANS_RULE IN
			(
				SELECT OTR2CE.ID_OWNER_TRANS_RULE
				FROM OWNER_TRANS_RULE_2_CONTRACTOR_EXT OTR2CE
				WHERE OTR2CE.ID_OWNER_TRANS_RULE_2_CONTRACTOR = @ID_OTR2C
			)
			OPEN EXPRCUR
			FETCH NEXT FROM EXPRCUR INTO @ONEFILTER
			WHILE @@FETCH_STATUS = 0
			BEGIN
				-- собираем фильтр по всем допусловиям
				IF (@ONEFILTER IS NOT NULL) AND (LEN(@ONEFILTER) > 0)
					SET @FILTER = @FILTER + ' AND ' + @ONEFILTER
				FETCH NEXT FROM EXPRCUR INTO @ONEFILTER
			END
			CLOSE EXPRCUR
			DEALLOCATE EXPRCUR
			-- добавляем допусловия к основному скрипту
    	    SET @UPDATESCRIPT = @UPDATESCRIPT + @FILTER
		END

		-- обновляем передачу прав по заданным объектам
		EXEC SP_EXECUTESQL @UPDATESCRIPT, @PARAMDEF, @ID_CFG = @ID_CONTRACTOR_FROM_GLOBAL, @ID_CTG = @ID_CONTRACTOR_TO_GLOBAL
	END		
END
GO
";
            // Stays null until the first enabled document, so the method returns null when no
            // active document enables owner transfer.
            string replacement = null;
            var activeDocuments = fConfig.DocumentsListActive();
            foreach (RepDocument repDoc in activeDocuments)
            {
                if (repDoc.EnableOwnerTransfer)
                {
                    // Concatenating null with a string yields the string, so the first block gets
                    // no leading newline and each later block is separated by one.
                    replacement = replacement + (replacement == null ? "" : Environment.NewLine)
                        + string.Format(scriptTemplate, repDoc.TableName, repDoc.TableNumber, repDoc.PrimaryKeyGlobal);
                }
            }

            return replacement;
        }

        /// <summary>
        /// The generated procedure resolves the session's from/to contractors, and then their
        /// replication configs, returning early after its checks on those ids. It copies the
        /// session's distinct row ids and table numbers into #REPL_OTR_SESSION and indexes them. It
        /// then writes log message 12, runs each per-table procedure, writes message 13 and drops
        /// the temp table.
        /// </summary>
        public string GetGeneralProcedure()
        {
            string scriptBase = @"
-- процедура передачи прав владельца при создании сессии репликации
IF OBJECT_ID('DBO.REPL_OWNER_TRANS') IS NULL EXEC('CREATE PROCEDURE DBO.REPL_OWNER_TRANS AS RETURN')
GO
ALTER PROCEDURE DBO.REPL_OWNER_TRANS (@ID_REPLICATION_SESSION UNIQUEIDENTIFIER)
AS
BEGIN
	-- fetching counteragents ids
	DECLARE @ID_CONTRACTOR_FROM_GLOBAL UNIQUEIDENTIFIER
	DECLARE @ID_CONTRACTOR_TO_GLOBAL UNIQUEIDENTIFIER
	SELECT
		@ID_CONTRACTOR_FROM_GLOBAL = RS.ID_CONTRACTOR_FROM_GLOBAL,
		@ID_CONTRACTOR_TO_GLOBAL = RS.ID_CONTRACTOR_TO_GLOBAL
	FROM REPLICATION_SESSION RS
	WHERE RS.ID_REPLICATION_SESSION = @ID_REPLICATION_SESSION
	IF (@ID_CONTRACTOR_FROM_GLOBAL = '00000000-0000-0000-0000-000000000000'
		OR @ID_CONTRACTOR_TO_GLOBAL = '00000000-0000-0000-0000-000000000000')
		RETURN
	-- fetching configs ids
	DECLARE @ID_REPLICATION_CONFIG_FROM_GLOBAL UNIQUEIDENTIFIER
	DECLARE @ID_REPLICATION_CONFIG_TO_GLOBAL UNIQUEIDENTIFIER
	SELECT @ID_REPLICATION_CONFIG_FROM_GLOBAL = ID_REPLICATION_CONFIG
	FROM REPLICATION_CONFIG WHERE ID_CONTRACTOR_GLOBAL = @ID_CONTRACTOR_FROM_GLOBAL
	SELECT @ID_REPLICATION_CONFIG_TO_GLOBAL = ID_REPLICATION_CONFIG
	FROM REPLICATION_CONFIG WHERE ID_CONTRACTOR_GLOBAL = @ID_CONTRACTOR_TO_GLOBAL
	IF (@ID_REPLICATION_CONFIG_FROM_GLOBAL = '00000000-0000-0000-0000-000000000000'
		OR @ID_REPLICATION_CONFIG_TO_GLOBAL = '00000000-0000-0000-0000-000000000000')
		RETURN
    
    CREATE TABLE #REPL_OTR_SESSION
    (
        ID_ROW_GLOBAL UNIQUEIDENTIFIER NOT NULL,
        ID_TABLE SMALLINT NOT NULL
    )

INSERT INTO #REPL_OTR_SESSION (ID_ROW_GLOBAL, ID_TABLE)
	SELECT DISTINCT RSI.ID_ROW_GLOBAL, RSI.ID_TABLE
	FROM REPLICATION_SESSION_ITEM RSI
	WHERE RSI.ID_REPLICATION_SESSION = @ID_REPLICATION_SESSION

    CREATE INDEX #REPL_OTR_SESSION_PK ON #REPL_OTR_SESSION(ID_ROW_GLOBAL, ID_TABLE)

    -- logging START
    INSERT OWNER_TRANS_LOG(ID_OWNER_TRANS_MESSAGE, ID_REPLICATION_SESSION, ID_ROW_OWNER, ID_ROW_OWNER_TO)
    VALUES (12, @ID_REPLICATION_SESSION, @ID_CONTRACTOR_FROM_GLOBAL, @ID_CONTRACTOR_TO_GLOBAL)

-- executing objects owner transfer procedures
/* PLACE_FOR_OBJECTS_PROCUDURES */

    -- logging FINISH
    INSERT OWNER_TRANS_LOG(ID_OWNER_TRANS_MESSAGE, ID_REPLICATION_SESSION, ID_ROW_OWNER, ID_ROW_OWNER_TO)
    VALUES (13, @ID_REPLICATION_SESSION, @ID_CONTRACTOR_FROM_GLOBAL, @ID_CONTRACTOR_TO_GLOBAL)
    
    DROP TABLE #REPL_OTR_SESSION

END
GO
";
            // Must match the marker in scriptBase character for character; if it does not, Replace
            // finds nothing and no per-table calls are inserted.
            string scriptPlacement = "/* PLACE_FOR_OBJECTS_PROCUDURES */";
            // The procedure name is built from TableName with the same EnableOwnerTransfer filter
            // as GetObjectsProcedures, so each call here names a procedure that script creates
            // from the same config.
            var exePoceduresTemplate = "EXECUTE REPL_OWNER_TRANS_{0} @ID_CONTRACTOR_FROM_GLOBAL, @ID_CONTRACTOR_TO_GLOBAL, @ID_REPLICATION_CONFIG_FROM_GLOBAL, @ID_REPLICATION_CONFIG_TO_GLOBAL";
            string exeProceduresTail = null;
            var activeDocuments = fConfig.DocumentsListActive();
            foreach (RepDocument repDoc in activeDocuments)
            {
                if (repDoc.EnableOwnerTransfer)
                {
                    exeProceduresTail = exeProceduresTail + (exeProceduresTail == null ? "" : Environment.NewLine)
                        + string.Format(exePoceduresTemplate, repDoc.TableName);
                }
            }

            // With no enabled documents exeProceduresTail is null, and string.Replace with a null
            // value removes the marker, so the procedure then only logs and manages the temp
            // table.
            return scriptBase.Replace(scriptPlacement, exeProceduresTail);
        }

		#region заготовки на будущее		
		/// <summary>
		/// генерация общих столбцов для передачи прав во всех документах всех конфигураций
		/// </summary>
        public string GenerateOtrColumns()
        {
			// Every step is guarded by COL_LENGTH or SYSINDEXES, so the block can be rerun on a
			// table that already has some columns. IN_OWNER_TRANS is computed from
			// DATE_OWNER_TRANS_BEGIN and must stay after it. GO places each ALTER in its own batch
			// so later batches see the new columns.
			string scriptAdd = @"
IF COL_LENGTH('{0}', 'ID_ROW_OWNER') IS NULL 
BEGIN
    ALTER TABLE {0} ADD ID_ROW_OWNER UNIQUEIDENTIFIER NULL
END
GO
IF COL_LENGTH('{0}', 'ID_ROW_OWNER_TO') IS NULL 
    ALTER TABLE {0} ADD ID_ROW_OWNER_TO UNIQUEIDENTIFIER NULL
GO
IF COL_LENGTH('{0}', 'ROW_VERSION') IS NULL 
    ALTER TABLE {0} ADD ROW_VERSION INT NULL CONSTRAINT DF_{0}$ROW_VERSION DEFAULT 1
GO
IF COL_LENGTH('{0}', 'DATE_OWNER_TRANS_BEGIN') IS NULL 
    ALTER TABLE {0} ADD DATE_OWNER_TRANS_BEGIN DATETIME NULL
GO
IF COL_LENGTH('{0}', 'IN_OWNER_TRANS') IS NULL 
    ALTER TABLE {0} ADD IN_OWNER_TRANS AS (CASE WHEN DATE_OWNER_TRANS_BEGIN IS NULL THEN CAST(0 AS BIT) ELSE CAST(1 AS BIT) END)
GO
IF NOT EXISTS(SELECT * FROM SYSINDEXES WHERE NAME = 'IX_{0}$ID_ROW_OWNER$DATE_OWNER_TRANS_BEGIN')
    CREATE INDEX IX_{0}$ID_ROW_OWNER$DATE_OWNER_TRANS_BEGIN ON DBO.{0} (ID_ROW_OWNER, DATE_OWNER_TRANS_BEGIN)
GO
";

			// The order matters: foreign keys go before their columns, the DF default before
			// ROW_VERSION, the index before ID_ROW_OWNER, and the computed IN_OWNER_TRANS before
			// DATE_OWNER_TRANS_BEGIN, which it references.
			string scriptDrop = @"
IF OBJECT_ID('FK_{0}$ID_ROW_OWNER$CONTRACTOR$ID_CONTRACTOR_GLOBAL') IS NOT NULL
	ALTER TABLE {0} DROP CONSTRAINT FK_{0}$ID_ROW_OWNER$CONTRACTOR$ID_CONTRACTOR_GLOBAL
GO
IF EXISTS(SELECT * FROM SYSINDEXES WHERE NAME = 'IX_{0}$ID_ROW_OWNER$DATE_OWNER_TRANS_BEGIN')
    DROP INDEX DBO.{0}.IX_{0}$ID_ROW_OWNER$DATE_OWNER_TRANS_BEGIN
GO
IF COL_LENGTH('{0}', 'ID_ROW_OWNER') IS NOT NULL 
    ALTER TABLE {0} DROP COLUMN ID_ROW_OWNER
GO
IF OBJECT_ID('FK_{0}$ID_ROW_OWNER_TO$CONTRACTOR$ID_CONTRACTOR_GLOBAL') IS NOT NULL
	ALTER TABLE {0} DROP CONSTRAINT FK_{0}$ID_ROW_OWNER_TO$CONTRACTOR$ID_CONTRACTOR_GLOBAL
GO
IF COL_LENGTH('{0}', 'ID_ROW_OWNER_TO') IS NOT NULL
	ALTER TABLE {0} DROP COLUMN ID_ROW_OWNER_TO
GO
IF OBJECT_ID('DF_{0}$ROW_VERSION') IS NOT NULL
	ALTER TABLE {0} DROP CONSTRAINT DF_{0}$ROW_VERSION
GO
IF COL_LENGTH('{0}', 'ROW_VERSION') IS NOT NULL
    ALTER TABLE {0} DROP COLUMN ROW_VERSION
GO
IF COL_LENGTH('{0}', 'IN_OWNER_TRANS') IS NOT NULL 
    ALTER TABLE {0} DROP COLUMN IN_OWNER_TRANS
GO
IF COL_LENGTH('{0}', 'DATE_OWNER_TRANS_BEGIN') IS NOT NULL 
    ALTER TABLE {0} DROP COLUMN DATE_OWNER_TRANS_BEGIN
GO
IF EXISTS(SELECT * FROM SYSINDEXES WHERE NAME = 'IX_{0}$ID_ROW_OWNER$DATE_OWNER_TRANS_BEGIN')
    DROP INDEX DBO.{0}.IX_INVOICE$ID_ROW_OWNER$DATE_OWNER_TRANS_BEGIN
GO
";

			// Emitted for every processed table whether transfer is enabled or not, right after
			// that table's add or drop block.
			string dropFkScript = @"
IF OBJECT_ID('FK_{0}$ID_ROW_OWNER$CONTRACTOR$ID_CONTRACTOR_GLOBAL') IS NOT NULL
	ALTER TABLE {0} DROP CONSTRAINT FK_{0}$ID_ROW_OWNER$CONTRACTOR$ID_CONTRACTOR_GLOBAL
GO
IF OBJECT_ID('FK_{0}$ID_ROW_OWNER_TO$CONTRACTOR$ID_CONTRACTOR_GLOBAL') IS NOT NULL
	ALTER TABLE {0} DROP CONSTRAINT FK_{0}$ID_ROW_OWNER_TO$CONTRACTOR$ID_CONTRACTOR_GLOBAL
GO
";

			// Alters ROW_VERSION only when it exists and COLUMNPROPERTY reports it as NOT NULL, so
			// tables already nullable are left alone.
			string scriptResetAllowsNull = @"IF COL_LENGTH('{0}', 'ROW_VERSION') IS NOT NULL
    AND COLUMNPROPERTY(OBJECT_ID('{0}'), 'ROW_VERSION', 'AllowsNull') = 0
    ALTER TABLE {0} ALTER COLUMN ROW_VERSION INT NULL
GO
";
						
			// Accumulates all per-table blocks; the same null-then-newline joining is used as in
			// the other generators.
			string fileContentAdd = null;
            // The NOT NULL resets are collected separately and appended once, after every add,
            // drop and foreign-key block.
            string tailResetAllowsNull = string.Format(@"{0}
-- убрать NOT NULL со столбцов RowVersion
", ScriptUtils.Comment());

            // ищем мастер-конфигурацию
            RepConfig masterConfig = null;
            // Loads the whole replication configuration from AppConfig.ConfigFile instead of using
            // fConfig.
            RepConfiguration_BL confBL = new RepConfiguration_BL(AppConfig.ConfigFile);
            RepConfiguration conf = confBL.Load();
            foreach (RepConfig repConfig in conf.RepConfigList)
            {
                // The first configuration with IsSnapshot false is taken, and later non-snapshot
                // ones are ignored.
                if (!repConfig.IsSnapshot) { masterConfig = repConfig; break; }
            }

            if (masterConfig == null)
            {
                // Shows a warning dialog, so this path depends on Windows Forms being usable in
                // the calling process.
                MessageBox.Show("Не найдена штатная конфигурация репликации!", "Генерация скрипта",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Returns an empty string here, while other generators return null when they have
                // nothing to emit.
                return string.Empty;
            }

            var activeDocuments = masterConfig.DocumentsListActive();

			//добавочные скрипты
			foreach (RepDocument repDoc in activeDocuments)
            {
				// The OWNER_TRANS table gets no blocks at all, neither add, drop, foreign-key nor
				// reset.
				if (repDoc.TableName != "OWNER_TRANS")
				{
					// Example: with active documents A (enabled) and B (disabled), the output is
					// add(A), dropFk(A), drop(B), dropFk(B), then the tail resetting ROW_VERSION
					// on A and B.
					if (repDoc.EnableOwnerTransfer)
					{
                        // добавить недостающие столбцы
                        fileContentAdd = fileContentAdd + (fileContentAdd == null ? "" : Environment.NewLine)
						    + string.Format(scriptAdd, repDoc.TableName);
					}
					else
					{
                        // удалить столбцы для документов с неактивным Transfer
                        fileContentAdd = fileContentAdd + (fileContentAdd == null ? "" : Environment.NewLine)
						    + string.Format(scriptDrop, repDoc.TableName);
					}

                    // удаляем внешние ключи столбцов владельцев на контрагентов
                    fileContentAdd = fileContentAdd + (fileContentAdd == null ? "" : Environment.NewLine) 
                        + string.Format(dropFkScript, repDoc.TableName);

                    // сбросить NOT NULL с RowVersion
                    tailResetAllowsNull += string.Format(scriptResetAllowsNull, repDoc.TableName);
				}
            }

            // добавить к скрипту сброс NOT NULL
            fileContentAdd = fileContentAdd + (fileContentAdd == null ? "" : Environment.NewLine) + tailResetAllowsNull;

			// Never null here, because the reset tail is always appended.
			return fileContentAdd;
        }

		/// <summary>
		/// генерация процедуры сброса статусов заблокированных объектов, находящихся в передаче прав,
		/// по истечении таймаута
		/// </summary>
        public string GenerateOwnerTransBeginResetByTimeout()
        {
			// The single {0} receives all per-table blocks. The cutoff is 24 hours before
			// GETDATE(): a run at 10:00 resets rows whose DATE_OWNER_TRANS_BEGIN is earlier than
			// 10:00 the previous day. Only rows owned by FN_CONTRACTOR_SELF_GLOBAL() are reset.
			// The #TRIGGER_EXEC_FLAG row is inserted before any block, so it is present during
			// every table's UPDATE.
			string scriptBase = @"
IF OBJECT_ID('DBO.REPL_OWNER_TRANS_BEGIN_RESET_BY_TIMEOUT') IS NULL 
    EXEC('CREATE PROCEDURE DBO.REPL_OWNER_TRANS_BEGIN_RESET_BY_TIMEOUT AS RETURN')
GO
ALTER PROCEDURE DBO.REPL_OWNER_TRANS_BEGIN_RESET_BY_TIMEOUT
AS
DECLARE @TIMEOUT INT, 
        @EXPIRED_TIME DATETIME,
        @ID_CONTRACTOR_SELF UNIQUEIDENTIFIER

DECLARE @AFFECTED_ROWS TABLE (
    ID_ROW_GLOBAL UNIQUEIDENTIFIER, 
    ID_ROW_OWNER UNIQUEIDENTIFIER, 
    ID_ROW_OWNER_TO UNIQUEIDENTIFIER)

SET @TIMEOUT = 24										-- таймаут в часах
SET @EXPIRED_TIME = DATEADD(HH, - @TIMEOUT, GETDATE())  -- время, когда истек таймаут

SELECT @ID_CONTRACTOR_SELF = DBO.FN_CONTRACTOR_SELF_GLOBAL()

-- таблица с флагом для обхода выполнения триггеров
CREATE TABLE #TRIGGER_EXEC_FLAG(FLAG_NAME VARCHAR(100))
INSERT #TRIGGER_EXEC_FLAG(FLAG_NAME) VALUES ('OWNER_TRANS_BEGIN_RESET')

{0}

RETURN
GO
";
            // Placeholder order differs from the other templates: {0} is the global key column,
            // {1} the table name and {2} the table number. The closing DELETE empties
            // @AFFECTED_ROWS so the next table's block does not update or log ids collected for an
            // earlier table.
            string scriptSubstitution = @"-- {1}
INSERT @AFFECTED_ROWS (ID_ROW_GLOBAL)
SELECT {0} FROM {1}
WHERE ID_ROW_OWNER = @ID_CONTRACTOR_SELF AND DATE_OWNER_TRANS_BEGIN < @EXPIRED_TIME

UPDATE {1} SET ID_ROW_OWNER_TO = NULL, DATE_OWNER_TRANS_BEGIN = NULL
WHERE {0} IN (SELECT T.ID_ROW_GLOBAL FROM @AFFECTED_ROWS T)

-- в лог
INSERT OWNER_TRANS_LOG(ID_ROW_GLOBAL, ID_TABLE, ID_ROW_OWNER, ID_ROW_OWNER_TO, ID_OWNER_TRANS_MESSAGE)
SELECT T.ID_ROW_GLOBAL, {2}, T.ID_ROW_OWNER, T.ID_ROW_OWNER_TO, 14
FROM @AFFECTED_ROWS T
 
DELETE @AFFECTED_ROWS
";
            string scriptInsert = null;
            var activeDocuments = fConfig.DocumentsListActive();
            foreach (RepDocument repDoc in activeDocuments)
            {
                if (repDoc.EnableOwnerTransfer)
                {
                    scriptInsert = scriptInsert + (scriptInsert == null ? "" : Environment.NewLine)
                        + string.Format(scriptSubstitution, repDoc.PrimaryKeyGlobal, repDoc.TableName, repDoc.TableNumber);
                }
            }
            // With no enabled documents scriptInsert is null; string.Format then inserts an empty
            // string, and the procedure only sets up its variables and flag table.
            string script = string.Format(scriptBase, scriptInsert);

            return script;
        }
		
		/// <summary>
		/// Скрипт подтверждения передачи прав
		/// на всех объектах, по которым была выполнена передача
		/// </summary>
        public string GenerateOwnerTransParseResponse()
        {
            // Not passed through string.Format, so braces are harmless here and the marker is
            // filled by Replace. The XML handle is released right after the rows are copied into
            // #TRANSFERRED. Each transferred row then yields one message 5 log row, one
            // OWNER_TRANS row of type CONFIRM with status SAVE, and one message 17 row, since that
            // SELECT also reads every row of #TRANSFERRED.
            string scriptBase = @"
-- процедура разбора и обработки XML-ответки в части утверждения передачи прав
IF OBJECT_ID('DBO.REPL_OWNER_TRANS_PARSE_RESPONSE') IS NULL EXEC('CREATE PROCEDURE DBO.REPL_OWNER_TRANS_PARSE_RESPONSE AS RETURN')
GO
ALTER PROCEDURE DBO.REPL_OWNER_TRANS_PARSE_RESPONSE (@XML_DATA NTEXT)
AS
BEGIN

    DECLARE @HDOC INT
    EXEC SP_XML_PREPAREDOCUMENT @HDOC OUTPUT, @XML_DATA
        SELECT * INTO #TRANSFERRED FROM OPENXML(@HDOC, '//XML/OWNER_TRANSFER') WITH(
            ID_ROW_GLOBAL UNIQUEIDENTIFIER 'ID_ROW_GLOBAL',
            ID_REPLICATION_SESSION UNIQUEIDENTIFIER 'ID_REPLICATION_SESSION',
            ID_TABLE INT 'ID_TABLE',
            ID_ROW_OWNER_OLD UNIQUEIDENTIFIER 'ID_ROW_OWNER_OLD',
            ID_ROW_OWNER_NEW UNIQUEIDENTIFIER 'ID_ROW_OWNER_NEW')
    EXEC SP_XML_REMOVEDOCUMENT @HDOC

    -- количество строк с переданными правами в ответке
    DECLARE @TRANS_COUNT INT
    SELECT @TRANS_COUNT = COUNT(*)
    FROM #TRANSFERRED
    IF @TRANS_COUNT = 0
        RETURN

-- выполняем процедуры утверждения по всем типам объектов
/* PLACE_FOR_OBJECTS_PROCUDURES */

    -- вставляем в лог строки, с утверждённой передачей прав (СООБЩЕНИЕ 5)
    INSERT OWNER_TRANS_LOG(ID_OWNER_TRANS_MESSAGE, ID_REPLICATION_SESSION, ID_TABLE, ID_ROW_GLOBAL, ID_ROW_OWNER, ID_ROW_OWNER_TO)
    SELECT
        5 AS ID_OWNER_TRANS_MESSAGE,
        R.ID_REPLICATION_SESSION AS ID_REPLICATION_SESSION,
        R.ID_TABLE AS ID_TABLE,
        R.ID_ROW_GLOBAL AS ID_ROW_GLOBAL,
        R.ID_ROW_OWNER_OLD AS ID_ROW_OWNER,
        R.ID_ROW_OWNER_NEW AS ID_ROW_OWNER_TO
    FROM #TRANSFERRED R

    INSERT INTO OWNER_TRANS
           ([ID_TABLE]
           ,[ID_ROW_GLOBAL]
           ,[ID_ROW_OWNER_OLD]
           ,[ID_ROW_OWNER_NEW]
           ,[OWNER_TRANS_TYPE]
           ,[STATUS])
    SELECT
        R.ID_TABLE AS ID_TABLE,
        R.ID_ROW_GLOBAL AS ID_ROW_GLOBAL,
        R.ID_ROW_OWNER_OLD,
        R.ID_ROW_OWNER_NEW,
        'CONFIRM',
        'SAVE'
    FROM #TRANSFERRED R

    -- вставляем в лог итоги получения ответки (СООБЩЕНИЕ 17)
    INSERT OWNER_TRANS_LOG(ID_OWNER_TRANS_MESSAGE, ID_REPLICATION_SESSION)
    SELECT
        17 AS ID_OWNER_TRANS_MESSAGE,
        R.ID_REPLICATION_SESSION
    FROM #TRANSFERRED R

    DROP TABLE #TRANSFERRED
END
GO
";
            // заглушка для подстановки скриптов объектов
            string scriptPlacement = "/* PLACE_FOR_OBJECTS_PROCUDURES */";

            // The R.ID_TABLE filter limits each table's update to its own rows of #TRANSFERRED,
            // even when different tables share a global id value.
            string scriptTemplate = @"
UPDATE T
SET
    T.ID_ROW_OWNER = R.ID_ROW_OWNER_OLD,
    T.ID_ROW_OWNER_TO = R.ID_ROW_OWNER_NEW
FROM {0} T INNER JOIN #TRANSFERRED R ON (T.{2} = R.ID_ROW_GLOBAL)
WHERE R.ID_TABLE = {1}";
            
            string replacement = null;
            var activeDocuments = fConfig.DocumentsListActive();
            foreach (RepDocument repDoc in activeDocuments)
            {
                if (repDoc.EnableOwnerTransfer)
                {
                    replacement = replacement + (replacement == null ? "" : Environment.NewLine)
                        + string.Format(scriptTemplate, repDoc.TableName, repDoc.TableNumber, repDoc.PrimaryKeyGlobal);
                }
            }

            // With no enabled documents replacement is null, and Replace removes the marker,
            // leaving only the logging and OWNER_TRANS inserts.
            return scriptBase.Replace(scriptPlacement, replacement);
        }

        /// <summary>
        /// Скрипт первоначального проставления владельцев на объекты в центре всеми участниками репликации,
        /// с репликационной моделью "PERIFERIA" - будет вызываться при первичной интеграции
        /// </summary>
        public string ReplOwnerSetOnStartCenter()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            // The header raises a severity 16 error and returns if the database is not the center
            // or has no self contractor. It collects the stores of all active PERIFERIA configs,
            // then opens a static cursor over those configs ordered by LIST_ORDER. The WHILE
            // loop's BEGIN is left open here and closed by the END appended at the end of the
            // method, so the per-document text lands inside the loop body.
            builder.Append(@"
-- Процедура передачи прав владельца на объекты первоначальная для центра
IF OBJECT_ID('DBO.REPL_OWNER_SET_ON_START_CENTER') IS NULL EXEC('CREATE PROCEDURE DBO.REPL_OWNER_SET_ON_START_CENTER AS RETURN')
GO
ALTER PROCEDURE DBO.REPL_OWNER_SET_ON_START_CENTER
AS

IF DBO.REPL_REPL_CONFIG_SELF_IS_CENTER() = 0 BEGIN
    RAISERROR('Текущая БД не является центром! Присвоение владельцев объектам отменено.', 16, 1)
    RETURN
END

DECLARE @ID_CONTRACTOR_GLOBAL_SELF UNIQUEIDENTIFIER
SELECT @ID_CONTRACTOR_GLOBAL_SELF = DBO.FN_CONTRACTOR_SELF_GLOBAL()

IF @ID_CONTRACTOR_GLOBAL_SELF IS NULL BEGIN
    RAISERROR('Не задан контрагент МЫ! Присвоение владельцев объектам отменено.', 16, 1)
    RETURN
END

-- на все объекты поставить владельца контрагента МЫ и версию номер 1

DECLARE @ID_REPLICATION_CONFIG UNIQUEIDENTIFIER

-- активые участники репликации с моделью 'PERIFERIA' их коды контрагентов и склады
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

DECLARE CUR_REPL_CONFIG CURSOR STATIC LOCAL READ_ONLY FOR
SELECT ID_REPLICATION_CONFIG
FROM REPLICATION_CONFIG
WHERE IS_ACTIVE = 1 AND EXPORT_MODEL = 'PERIFERIA'
ORDER BY LIST_ORDER

OPEN CUR_REPL_CONFIG
WHILE 1 = 1 BEGIN
	FETCH NEXT FROM CUR_REPL_CONFIG INTO @ID_REPLICATION_CONFIG
	IF @@FETCH_STATUS <> 0 BREAK
");

            string scriptForTrigger = null;
            // For each qualifying document the builder emits, in order, a drop of #AFFECTED_ROW if
            // it exists, a comment line with the table comment, the document's trigger
            // affected-row script, and a DELETE that prunes #AFFECTED_ROW, so each document starts
            // with a fresh temp table.
            var activeDocuments = fConfig.DocumentsListActive();

            // отбираем документы, которые попадают под критерии периферии для присвоения
            // владельцам из разбора действующиз триггеров
            foreach (RepDocument repDoc in activeDocuments)
            {
                // Only document tables on the REST model whose prepare procedure has a filter
                // column are included. Their trigger's affected-row script is reused to build
                // #AFFECTED_ROW.
                if (repDoc.EnableOwnerTransfer
                    && repDoc.ReplicationModel == EForReplicationModel.REST
                    && repDoc.TriggerType == ETriggerType.DOCUMENT
                    && repDoc.FilterColumnForPrepareProc != EFilterColumnForPrepareProc.нет)
                {
                    // заготавливаем #AFFECTED_ROW
                    builder.Append(@"
    IF OBJECT_ID('TEMPDB..#AFFECTED_ROW') IS NOT NULL DROP TABLE #AFFECTED_ROW");

                    // разбираем скрипт действующего триггера
                    scriptForTrigger = repDoc.ScriptAffectedRowForTrigger;
                    scriptForTrigger.Replace("ID_$TEMPLATE$_GLOBAL", repDoc.PrimaryKeyGlobal);
                    scriptForTrigger.Replace("INSERTED", repDoc.TableName);
                    builder.AppendLine("");
                    // TableComment is passed as a format argument, so braces in its text are not
                    // parsed.
                    builder.AppendFormat("-- {0}", repDoc.TableComment);
                    builder.Append(scriptForTrigger);
                    builder.AppendLine("");

                    // AppendFormat gets no arguments, so any brace added to this text must be
                    // doubled or it throws FormatException. The pruning compares against the
                    // stores of all active PERIFERIA configs gathered before the loop, not only
                    // the config currently fetched by the cursor.
                    builder.AppendFormat(@"
    -- Удалить записи из таблицы #AFFECTED_ROW, не имеющие отношение к текущей периферии
    DELETE AR 
    FROM #AFFECTED_ROW AR
    WHERE NOT EXISTS(SELECT * FROM @REPLICATION_CONFIG_STORE RCS
	                 WHERE AR.ID_STORE = RCS.ID_STORE)");
                }
            }

            // Supplies the END that closes the WHILE loop opened in the header, and only then
            // closes and deallocates the cursor.
            builder.Append(@"

-- Используя правила передачи владельца проставить владельца на объекты из #AFFECTED_ROW

-- Запомнить коды объектов, на которых проставилась периферия

END
CLOSE CUR_REPL_CONFIG
DEALLOCATE CUR_REPL_CONFIG

RETURN
GO
");

            return string.Empty;
        }
		#endregion
    }
}
