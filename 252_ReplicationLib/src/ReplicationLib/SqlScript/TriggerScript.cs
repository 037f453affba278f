/*
 * Generates T-SQL scripts that install the replication triggers for one table described by a
 * RepDocument. Execute reads the document's TriggerType and hands off to one of four template
 * builders: dictionary-for-all, dictionary, document or REPLICATION_CONFIG. It then appends a
 * row-owner trigger, which is empty unless owner transfer is enabled. Each builder only fills a
 * string template and executes nothing, and no state is kept between calls. Every trigger is
 * created as a stub when missing and then redefined with ALTER, with GO between the steps, so the
 * script can be run again on a database that already has it.
 */
using System.Text;

namespace ReplicationLib.SqlScript
{
	public class TriggerScript
	{
		/// <summary>
		/// For table ORDERS this gives DBO.TRR_ORDERS. The ALTER statements in the table templates
		/// write DBO.TRR_{1} directly, so they name the same object this helper checks with
		/// OBJECT_ID.
		/// </summary>
		public string trigGeneralName(string tableName)
		{
			return string.Format("DBO.TRR_{0}", tableName);
		}

		/// <summary>
		/// The separate TRR_OWNER_ prefix lets the owner trigger and the general trigger exist side
		/// by side on the same table.
		/// </summary>
		public string trigOwnerName(string tableName)
		{
			return string.Format("DBO.TRR_OWNER_{0}", tableName);
		}

		public string Execute(RepDocument doc)
		{
			// The table descriptor is looked up by name through the document's grandparent. Its
			// TableName and TableAlias become the trigger and procedure names.
			RepTable repTable = doc.Parent.Parent.RepTableByName(doc.TableName, true);
			string keyField = doc.PrimaryKeyGlobal;
			// A missing global key is an error only when GenTrigger is set. Otherwise generation
			// continues with a null key.
			if (keyField == null && doc.GenTrigger)
				throw new System.Exception(string.Format("{0}: Не задан ни один ключевой столбец (для триггера)", doc));
			StringBuilder sb = new StringBuilder();
			string triggerPreScript = string.Empty;
			// Wrapping the prescript in newlines keeps it on its own lines wherever the templates
			// insert it.
			if (!string.IsNullOrEmpty(doc.TriggerPreScript))
				triggerPreScript = "\n" + doc.TriggerPreScript + "\n";
			StringBuilder sbAffectedRow = new StringBuilder();
			// The affected-row template uses ID_$TEMPLATE$_GLOBAL as a placeholder for the key
			// column. With key ID_ORDERS_GLOBAL, every occurrence becomes ID_ORDERS_GLOBAL.
			sbAffectedRow.AppendFormat(doc.ScriptAffectedRowForTrigger.ToString());
			sbAffectedRow.Replace("ID_$TEMPLATE$_GLOBAL", keyField);
			string str = null;
			// All four checks compare the same enum, so at most one builder runs. If none matches,
			// str stays null, Append adds nothing, and the result holds only the owner trigger or
			// is empty.
			if (doc.TriggerType == ETriggerType.DICTIONARY_FOR_ALL)
				str = DictionaryForAllTrigger(repTable, doc, keyField, sbAffectedRow, triggerPreScript).ToString();
			if (doc.TriggerType == ETriggerType.DICTIONARY)
				str = DictionaryTrigger(repTable, doc, keyField, sbAffectedRow, triggerPreScript).ToString();
			if (doc.TriggerType == ETriggerType.DOCUMENT)
				str = DocumentTrigger(repTable, doc, keyField, sbAffectedRow, triggerPreScript).ToString();
			if (doc.TriggerType == ETriggerType.REPLICATION_CONFIG)
				str = ReplicationConfigTrigger(triggerPreScript);
			sb.Append(str);
			// The owner trigger is appended after the main trigger as its own GO-separated
			// batches. It comes back empty when owner transfer is off.
			str = RowOwnerTriggerRoot(doc, keyField);
			sb.Append(str);
			return sb.ToString();
		}

		/// <summary>
		/// Скрипт триггера на справочник обо всех контрагентах
		/// </summary>
		/// <param name="repTable">Запись из таблицы типов таблиц</param>
		/// <param name="doc">Запись из списка документов далия репликации</param>
		/// <param name="keyField">Ключ таблицы (Имя колонки со значением PK)</param>
		/// <param name="sbAffectedRow">Скрипт записи запроса</param>
		/// <returns>string</returns>
		private string DictionaryForAllTrigger(RepTable repTable, RepDocument doc, string keyField, StringBuilder sbAffectedRow, string triggerPreScript)
		{
			// The procedure name comes from the table alias: alias ORD gives
			// DBO.REPL_SET_PREPARED_ORD. The trigger runs it as its last step.
			string sProcName = string.Format("DBO.REPL_SET_PREPARED_{0}", repTable.TableAlias);
			StringBuilder sb = new StringBuilder();
			string sSetDateModified = null;	// обновить "последнее изменение"
			// The stamp joins the table to INSERTED on the global key, so only rows touched by the
			// statement get the current time. When no column is configured the value stays null,
			// and string formatting writes null as nothing.
			if (!string.IsNullOrEmpty(doc.DateModifiedColumn))
				sSetDateModified = string.Format(@"
UPDATE T SET T.{0} = GETDATE()
FROM {1} T
	INNER JOIN INSERTED I ON T.{2} = I.{2}
", doc.DateModifiedColumn, repTable.TableName, doc.PrimaryKeyGlobal);
			string sReplicationNetworkTriger = "";
			// The network block first updates REPLICATION_NETWORK_OBJECT rows whose stored network
			// differs from the inserted one. Both sides go through ISNULL with the same constant,
			// so NULL against NULL counts as equal. It then inserts a row for each inserted key
			// that has no record yet for this table number.
			if (doc.IsReplicationNetwork)
				sReplicationNetworkTriger = string.Format(@"

---------------------------------------------------------------------------------------------------
-- Сохранение Информации о принадлежности объекта к Аптечной сети
---------------------------------------------------------------------------------------------------
UPDATE RNO SET ID_REPLICATION_NETWORK = I.ID_REPLICATION_NETWORK, DATE_MODIFIED = GETDATE()
    FROM 
        INSERTED I
        INNER JOIN REPLICATION_NETWORK_OBJECT RNO ON RNO.ID_ROW_GLOBAL = I.{0} and RNO.ID_TABLE = {1}
    WHERE 
        IsNull(RNO.ID_REPLICATION_NETWORK,'00000000-0000-0000-0000-000000000000') <> IsNull(I.ID_REPLICATION_NETWORK, '00000000-0000-0000-0000-000000000000')


INSERT INTO  REPLICATION_NETWORK_OBJECT (ID_TABLE, ID_ROW_GLOBAL, ID_REPLICATION_NETWORK, DATE_MODIFIED)       
    SELECT ID_TABLE={1}, I.{0}, I.ID_REPLICATION_NETWORK,  GETDATE()
        FROM 
            INSERTED I
            LEFT JOIN REPLICATION_NETWORK_OBJECT RNO ON RNO.ID_ROW_GLOBAL = I.{0} and RNO.ID_TABLE = {1}
        WHERE 
            RNO.ID_REPLICATION_NETWORK_OBJECT IS NULL

                    ", doc.PrimaryKeyGlobal, doc.TableNumber);

			// @@ROWCOUNT must be tested first because any earlier statement would reset it. The
			// nest-level check stops the trigger from re-running on its own UPDATE of the date
			// column. The date stamp and network bookkeeping sit before the prepared-mode exit, so
			// they run in every mode. The affected-row script and the EXEC run only when the table
			// is not listed in MV_REPL_DOCUMENT_PREPARED_REPL_TYPE or the REPLICATION_TYPE option
			// is not PREPARED_AUTO or PREPARED.
			sb.AppendFormat(
@"IF OBJECT_ID('{0}') IS NULL EXEC('CREATE TRIGGER {0} ON {1} FOR INSERT AS BEGIN PRINT 0 END')
GO
---------------------------------------------------------------------------------------------------
ALTER TRIGGER DBO.TRR_{1} ON {1} FOR INSERT, UPDATE
AS
IF @@ROWCOUNT = 0 RETURN
IF TRIGGER_NESTLEVEL(@@PROCID) > 1 RETURN

SET NOCOUNT ON
---------------------------------------------------------------------------------------------------
-- триггер вызван при репликации, завершить его работу
---------------------------------------------------------------------------------------------------
IF DBO.FN_CONTEXT_REPLICATION_CONTEXT() = 1
    RETURN


{5}
{7}{8}
---------------------------------------------------------------------------------------------------
-- если справочник готовится к репликации вручную
-- и модель репликации одна из (PREPARED_AUTO, PREPARED)
-- писать в лог не нужно - выход
---------------------------------------------------------------------------------------------------
IF 
EXISTS(SELECT 1 FROM MV_REPL_DOCUMENT_PREPARED_REPL_TYPE WHERE ID_TABLE = {2})
AND 
EXISTS(SELECT VALUE FROM SYS_OPTION WHERE CODE = 'REPLICATION_TYPE' AND VALUE IN ('PREPARED_AUTO', 'PREPARED'))
    RETURN

{3}
---------------------------------------------------------------------------------------------------
-- запуск процы подготовки
---------------------------------------------------------------------------------------------------
EXEC {4}

RETURN
GO
", trigGeneralName(repTable.TableName), repTable.TableName, doc.TableNumber, sbAffectedRow.ToString(), sProcName, triggerPreScript, doc.PrimaryKeyGlobal, sSetDateModified, sReplicationNetworkTriger);

			return sb.ToString();
		}

		/// <summary>
		/// Скрипт триггера на справочник (обо всех контрагентов)
		/// </summary>
		/// <param name="repTable">Запись из таблицы типов таблиц</param>
		/// <param name="doc">Запись из списка документов далия репликации</param>
		/// <param name="keyField">Ключ таблицы (Имя колонки со значением PK)</param>
		/// <param name="sbAffectedRow">Скрипт записи запроса</param>
		/// <returns>string</returns>
		private string DictionaryTrigger(RepTable repTable, RepDocument doc, string keyField, StringBuilder sbAffectedRow, string triggerPreScript)
		{
			// The procedure name follows the same alias rule as the other table triggers, so all
			// three variants call the same preparation procedure for a given table.
			string sProcName = string.Format("DBO.REPL_SET_PREPARED_{0}", repTable.TableAlias);
			StringBuilder sb = new StringBuilder();
			string sSetDateModified = null;	// обновить "последнее изменение"
			// This is the same date stamp as in the other builders: the configured column is set
			// to GETDATE() on rows matched to INSERTED by the global key.
			if (!string.IsNullOrEmpty(doc.DateModifiedColumn))
				sSetDateModified = string.Format(@"
UPDATE T SET T.{0} = GETDATE()
FROM {1} T
	INNER JOIN INSERTED I ON T.{2} = I.{2}
", doc.DateModifiedColumn, repTable.TableName, doc.PrimaryKeyGlobal);

			string sReplicationNetworkTriger = "";
			// This is the same two-step network bookkeeping as the dictionary-for-all variant:
			// update rows where the network changed, then insert missing rows.
			if (doc.IsReplicationNetwork)
				sReplicationNetworkTriger = string.Format(@"

---------------------------------------------------------------------------------------------------
-- Сохранение Информации о принадлежности объекта к Аптечной сети
---------------------------------------------------------------------------------------------------
UPDATE RNO SET ID_REPLICATION_NETWORK = I.ID_REPLICATION_NETWORK, DATE_MODIFIED = GETDATE()
    FROM 
        INSERTED I
        INNER JOIN REPLICATION_NETWORK_OBJECT RNO ON RNO.ID_ROW_GLOBAL = I.{0} and RNO.ID_TABLE = {1}
    WHERE 
        IsNull(RNO.ID_REPLICATION_NETWORK,'00000000-0000-0000-0000-000000000000') <> IsNull(I.ID_REPLICATION_NETWORK, '00000000-0000-0000-0000-000000000000')


INSERT INTO  REPLICATION_NETWORK_OBJECT (ID_TABLE, ID_ROW_GLOBAL, ID_REPLICATION_NETWORK, DATE_MODIFIED)       
    SELECT ID_TABLE={1}, I.{0}, I.ID_REPLICATION_NETWORK,  GETDATE()
        FROM 
            INSERTED I
            LEFT JOIN REPLICATION_NETWORK_OBJECT RNO ON RNO.ID_ROW_GLOBAL = I.{0} and RNO.ID_TABLE = {1}
        WHERE 
            RNO.ID_REPLICATION_NETWORK_OBJECT IS NULL

                    ", doc.PrimaryKeyGlobal, doc.TableNumber);

			// The steps and their order match the dictionary-for-all template: early exits,
			// prescript, date stamp, network bookkeeping, prepared-mode exit, affected-row script,
			// then EXEC. Placeholder numbering differs here, with {6} as the date stamp and {7} as
			// the network block.
			sb.AppendFormat(
@"IF OBJECT_ID('{0}') IS NULL EXEC('CREATE TRIGGER {0} ON {1} FOR INSERT AS BEGIN PRINT 0 END')
GO
---------------------------------------------------------------------------------------------------
ALTER TRIGGER DBO.TRR_{1} ON {1} FOR INSERT, UPDATE
AS
IF @@ROWCOUNT = 0 RETURN
IF TRIGGER_NESTLEVEL(@@PROCID) > 1 RETURN

SET NOCOUNT ON
---------------------------------------------------------------------------------------------------
-- триггер вызван при репликации, завершить его работу
---------------------------------------------------------------------------------------------------
IF DBO.FN_CONTEXT_REPLICATION_CONTEXT() = 1
    RETURN

{5}
{6}{7}

---------------------------------------------------------------------------------------------------
-- Если справочник готовится к репликации вручную
-- и модель репликации одна из (PREPARED_AUTO, PREPARED)
-- писать в лог не нужно - выход
---------------------------------------------------------------------------------------------------
IF EXISTS(SELECT 1 FROM MV_REPL_DOCUMENT_PREPARED_REPL_TYPE WHERE ID_TABLE = {2})
    AND 
   EXISTS(SELECT VALUE FROM SYS_OPTION 
          WHERE CODE = 'REPLICATION_TYPE' AND VALUE IN ('PREPARED_AUTO', 'PREPARED'))
    RETURN
 
{3}

---------------------------------------------------------------------------------------------------
-- запуск процы подготовки
---------------------------------------------------------------------------------------------------
EXEC {4}

RETURN
GO
", trigGeneralName(repTable.TableName), repTable.TableName, doc.TableNumber, sbAffectedRow.ToString(), sProcName, triggerPreScript, sSetDateModified, sReplicationNetworkTriger);
			return sb.ToString();
		}

		/// <summary>
		/// Скрипт триггера на документ (в котором задан контрагент)
		/// </summary>
		/// <param name="repTable">Запись из таблицы типов таблиц</param>
		/// <param name="doc">Запись из списка документов далия репликации</param>
		/// <param name="keyField">Ключ таблицы (Имя колонки со значением PK)</param>
		/// <param name="sbAffectedRow">Скрипт записи запроса</param>
		/// <returns>string</returns>
		private string DocumentTrigger(RepTable repTable, RepDocument doc, string keyField, StringBuilder sbAffectedRow, string triggerPreScript)
		{
			string sProcName = string.Format("DBO.REPL_SET_PREPARED_{0}", repTable.TableAlias);
			// The extra condition is placed directly after the EXISTS predicate of the DELETE, so
			// it must be SQL that continues that WHERE clause, such as an AND term. It is empty
			// unless ForPreparedReplType is set.
			string deleteRLACondition = string.Empty;
			if (doc.ForPreparedReplType)
				deleteRLACondition = doc.DeleteRLACondition;
			StringBuilder sb = new StringBuilder();
			string sSetDateModified = null;	// обновить "последнее изменение"
			if (!string.IsNullOrEmpty(doc.DateModifiedColumn))
				sSetDateModified = string.Format(@"
UPDATE T SET T.{0} = GETDATE()
FROM {1} T
	INNER JOIN INSERTED I ON T.{2} = I.{2}
", doc.DateModifiedColumn, repTable.TableName, doc.PrimaryKeyGlobal);

			string sReplicationNetworkTriger = "";
			// Unlike the dictionary variants, the insert here matches on
			// RNO.ID_REPLICATION_NETWORK being NULL and also requires a non-null network on the
			// inserted row. Rows without a network therefore get no record.
			if (doc.IsReplicationNetwork)
				sReplicationNetworkTriger = string.Format(@"

---------------------------------------------------------------------------------------------------
-- Сохранение Информации о принадлежности объекта к Аптечной сети
---------------------------------------------------------------------------------------------------
UPDATE RNO SET ID_REPLICATION_NETWORK = I.ID_REPLICATION_NETWORK, DATE_MODIFIED = GETDATE()
    FROM 
        INSERTED I
        INNER JOIN REPLICATION_NETWORK_OBJECT RNO ON RNO.ID_ROW_GLOBAL = I.{0} and RNO.ID_TABLE = {1}
    WHERE 
        IsNull(RNO.ID_REPLICATION_NETWORK,'00000000-0000-0000-0000-000000000000') <> IsNull(I.ID_REPLICATION_NETWORK, '00000000-0000-0000-0000-000000000000')


INSERT INTO  REPLICATION_NETWORK_OBJECT (ID_TABLE, ID_ROW_GLOBAL, ID_REPLICATION_NETWORK, DATE_MODIFIED)       
    SELECT ID_TABLE={1}, I.{0}, I.ID_REPLICATION_NETWORK,  GETDATE()
        FROM 
            INSERTED I
            LEFT JOIN REPLICATION_NETWORK_OBJECT RNO ON RNO.ID_ROW_GLOBAL = I.{0} and RNO.ID_TABLE = {1}
        WHERE 
            RNO.ID_REPLICATION_NETWORK IS NULL
            AND I.ID_REPLICATION_NETWORK IS NOT NULL

                    ", doc.PrimaryKeyGlobal, doc.TableNumber);

			// In prepared mode this trigger does not just exit: it first deletes
			// REPLICATION_LOG_ADD rows for this table that carry the fixed status literal and
			// whose ID_ROW_GLOBAL appears in INSERTED or DELETED. Including DELETED covers both
			// the old and new image of an updated row. The {5} placeholder is keyField, so the
			// key's name must be the same in both pseudo-tables.
			sb.AppendFormat(
@"IF OBJECT_ID('{0}') IS NULL EXEC('CREATE TRIGGER {0} ON {1} FOR INSERT AS BEGIN PRINT 0 END')
GO
ALTER TRIGGER DBO.TRR_{1} ON {1} FOR INSERT, UPDATE
AS
IF @@ROWCOUNT = 0 RETURN
IF TRIGGER_NESTLEVEL(@@PROCID) > 1 RETURN

SET NOCOUNT ON
-- триггер вызван при репликации, завершить его работу
IF DBO.FN_CONTEXT_REPLICATION_CONTEXT() = 1
    RETURN
{7}
{8}{9}
/* если справочник готовится к репликации вручную
   и модель репликации одна из (PREPARED_AUTO, PREPARED) - писать в лог не нужно.
   Удалить из лога записи со статусом ГКР, у которых изменился контрагент
*/
IF EXISTS(SELECT 1 FROM MV_REPL_DOCUMENT_PREPARED_REPL_TYPE WHERE ID_TABLE = {2})
    AND 
   EXISTS(SELECT VALUE FROM SYS_OPTION 
          WHERE CODE = 'REPLICATION_TYPE' AND VALUE IN ('PREPARED_AUTO', 'PREPARED')) BEGIN

   DELETE RLA FROM REPLICATION_LOG_ADD RLA
   WHERE RLA.STATUS = 'ГКР' 
   AND RLA.ID_TABLE = {2} 
   AND EXISTS (SELECT NULL 
               FROM (SELECT ID_ROW_GLOBAL = {5} FROM INSERTED
                     UNION
                     SELECT {5} FROM DELETED) A
               WHERE A.ID_ROW_GLOBAL = RLA.ID_ROW_GLOBAL)
    {6}
   RETURN
END

{3}

-- запуск процы подготовки
EXEC {4}

RETURN
GO
", trigGeneralName(repTable.TableName), repTable.TableName, doc.TableNumber, sbAffectedRow.ToString(), sProcName, keyField, deleteRLACondition, triggerPreScript, sSetDateModified, sReplicationNetworkTriger);
			return sb.ToString();
		}

		/// <summary>
		/// Триггер, контролирующий запись и удаление для корневой таблицы репликации
		/// </summary>
		/// <param name="doc">Репликационный документ</param>
		/// <param name="keyField">первичный ключ таблицы (для триггера), после обработки по псевдониму таблицы</param>
		/// <returns></returns>
		private string RowOwnerTriggerRoot(RepDocument doc, string keyField)
		{
			// Returning an empty string makes Execute append nothing, so no owner trigger is
			// installed.
			if (!doc.EnableOwnerTransfer)
				return string.Empty;
			// The prescript is rebuilt from the document in the same way Execute does, because
			// only the document and key are passed in.
			string triggerPreScript = string.Empty;
			if (!string.IsNullOrEmpty(doc.TriggerPreScript))
				triggerPreScript = "\n" + doc.TriggerPreScript + "\n";
			StringBuilder sb = new StringBuilder();
			// The generated trigger needs the table to have ID_ROW_OWNER, ROW_VERSION and the key
			// column. It does nothing inside the replication context or when the owner-mode
			// function returns 1. Outside replication it checks, in order: the own contractor from
			// REPLICATION_CONFIG with IS_SELF = 1, then rows in DELETED owned by someone else or
			// by no one, then updates that move the owner away. Each failed check rolls back
			// unless log-only mode is on, and then logs and returns. Rows that pass have the owner
			// set on new rows and ROW_VERSION raised on updated ones, for example 5 to 6.
			sb.AppendFormat(
@"-- триггер на корневой таблице объекта репликации для контроля его создания, редактирования и удаления
IF OBJECT_ID('{0}') IS NULL EXEC('CREATE TRIGGER {0} ON {1} FOR INSERT, UPDATE, DELETE AS BEGIN PRINT 0 END')
GO
ALTER TRIGGER {0} ON dbo.{1} FOR INSERT, UPDATE, DELETE
AS
IF @@ROWCOUNT = 0 RETURN
IF TRIGGER_NESTLEVEL(@@PROCID) > 1 RETURN

SET NOCOUNT ON

IF ISNULL(dbo.FN_REPL_ROW_OWNER_MODE_IS_NOT_ACTIVE(), 0) = 1
    RETURN
{4}
DECLARE @IN_REPL_CONTEXT BIT

-- триггер вызван при репликации?
IF DBO.FN_CONTEXT_REPLICATION_CONTEXT() = 1
    SET @IN_REPL_CONTEXT = 1
ELSE
    SET @IN_REPL_CONTEXT = 0

IF @IN_REPL_CONTEXT = 0    -- если не в репликации
BEGIN
    DECLARE @ID_CONTRACTOR_GLOBAL_SELF UNIQUEIDENTIFIER,
            @REPL_ROW_OWNER_MODE_IS_LOG_ONLY BIT

    SELECT @REPL_ROW_OWNER_MODE_IS_LOG_ONLY = DBO.FN_REPL_ROW_OWNER_MODE_IS_LOG_ONLY()

    SELECT @ID_CONTRACTOR_GLOBAL_SELF = ID_CONTRACTOR_GLOBAL FROM REPLICATION_CONFIG WHERE IS_SELF = 1
    IF @ID_CONTRACTOR_GLOBAL_SELF IS NULL BEGIN
        RAISERROR('Создание/редактирование/удаление невозможно - не задан контрагент МЫ!', 16, 1)
        ROLLBACK
        -- записать в лог
        INSERT OWNER_TRANS_LOG(ID_OWNER_TRANS_MESSAGE)
        VALUES (10)
        RETURN
    END
  
    -- проверить право на редактирование/удаление
    IF EXISTS(SELECT * FROM DELETED WHERE ID_ROW_OWNER != @ID_CONTRACTOR_GLOBAL_SELF OR ID_ROW_OWNER IS NULL)
    BEGIN
        IF @REPL_ROW_OWNER_MODE_IS_LOG_ONLY = 0 BEGIN
            ROLLBACK TRAN
            RAISERROR('Нельзя редактировать/удалять объект, т.к. его владельцем не является контрагент МЫ', 16, 1)
        END
        -- записать в лог по изменившимся записям
        INSERT OWNER_TRANS_LOG(ID_ROW_GLOBAL, ID_TABLE, ID_ROW_OWNER, ID_ROW_OWNER_TO, ID_REPLICATION_SESSION, ID_OWNER_TRANS_MESSAGE)
        SELECT T.{2}, {3}, T.ID_ROW_OWNER, NULL, NULL, 3
        FROM DELETED T
        WHERE T.ID_ROW_OWNER != @ID_CONTRACTOR_GLOBAL_SELF OR T.ID_ROW_OWNER IS NULL

        RETURN
    END

    -- проверить на сброс владельца в NULL при редактировании
    IF EXISTS(SELECT * FROM INSERTED WHERE ID_ROW_OWNER != @ID_CONTRACTOR_GLOBAL_SELF OR ID_ROW_OWNER IS NULL)
        AND EXISTS(SELECT * FROM DELETED)
    BEGIN
        IF @REPL_ROW_OWNER_MODE_IS_LOG_ONLY = 0 BEGIN
            ROLLBACK TRAN
            RAISERROR('Нельзя сбрасывать владельца в NULL при работе вне репликации.', 16, 1)
        END
        -- записать в лог по изменившимся записям
        INSERT OWNER_TRANS_LOG(ID_ROW_GLOBAL, ID_TABLE, ID_ROW_OWNER, ID_ROW_OWNER_TO, ID_REPLICATION_SESSION, ID_OWNER_TRANS_MESSAGE)
        SELECT T.{2}, {3}, T.ID_ROW_OWNER, NULL, NULL, 11
        FROM INSERTED T
        WHERE T.ID_ROW_OWNER != @ID_CONTRACTOR_GLOBAL_SELF OR T.ID_ROW_OWNER IS NULL
            AND EXISTS(SELECT * FROM DELETED)
        RETURN
    END

    -- поставить владельца на новых записях
    UPDATE T SET T.ID_ROW_OWNER = @ID_CONTRACTOR_GLOBAL_SELF
    FROM {1} T
    WHERE EXISTS (SELECT * FROM INSERTED I WHERE T.{2} = I.{2})
        AND NOT EXISTS (SELECT * FROM DELETED D WHERE T.{2} = D.{2})
    -- записать в лог по новым записям
    IF @REPL_ROW_OWNER_MODE_IS_LOG_ONLY = 1 BEGIN
        INSERT OWNER_TRANS_LOG(ID_ROW_GLOBAL, ID_TABLE, ID_ROW_OWNER, ID_ROW_OWNER_TO, ID_REPLICATION_SESSION, ID_OWNER_TRANS_MESSAGE)
        SELECT I.{2}, {3}, NULL, I.ID_ROW_OWNER, NULL, 2
        FROM INSERTED I
        WHERE NOT EXISTS (SELECT * FROM DELETED D WHERE I.{2} = D.{2})
    END

    -- увеличить номер версии на изменившихся записях
    UPDATE T SET T.ROW_VERSION = T.ROW_VERSION + 1
    FROM {1} T 
    WHERE EXISTS (SELECT * FROM INSERTED I WHERE T.{2} = I.{2})
        AND EXISTS (SELECT * FROM DELETED D WHERE T.{2} = D.{2})
    -- записать в лог по изменившимся записям
    IF @REPL_ROW_OWNER_MODE_IS_LOG_ONLY = 1 BEGIN
        INSERT OWNER_TRANS_LOG(ID_ROW_GLOBAL, ID_TABLE, ID_ROW_OWNER, ID_ROW_OWNER_TO, ID_REPLICATION_SESSION, ID_OWNER_TRANS_MESSAGE)
        SELECT I.{2}, {3}, I.ID_ROW_OWNER, NULL, NULL, 9
        FROM INSERTED I
        WHERE EXISTS (SELECT * FROM DELETED D WHERE I.{2} = D.{2})
    END
END

RETURN
GO
", trigOwnerName(doc.TableName), doc.TableName, keyField, doc.TableNumber, triggerPreScript);
			// The result holds two GO-separated batches, the stub creation and the ALTER, ready to
			// follow the main trigger's script.
			return sb.ToString();
		}

		/// <summary>
		/// Скрипт триггера на таблицу - REPLICATION_CONFIG
		/// </summary>
		/// <param name="triggerPreScript"> Блок TriggerPreScript конфигурации REPLICATION_CONFIG </param>
		/// <returns> Скрипт создания триггера </returns>
		private string ReplicationConfigTrigger(string triggerPreScript)
		{
			// The template's placeholders are swapped compared with the other builders: {0} is the
			// prescript and {1} is the trigger name.
			StringBuilder sb = new StringBuilder();

			// This gives DBO.TRR_REPLICATION_CONFIG, the same name rule Execute's table variants
			// use.
			string sTrigGeneral = trigGeneralName("REPLICATION_CONFIG");
			// Each inserted config row is expanded through the CROSS APPLY function into related
			// config ids. DISTINCT collapses duplicates when several inserted rows lead to the
			// same id. Because #AFFECTED_ROW is a temporary table created inside the trigger, the
			// procedure run next can see it. ID_STORE, ID_CONTRACTOR and the network column are
			// left NULL here.
			sb.AppendFormat(
@"IF OBJECT_ID('{1}') IS NULL EXEC('CREATE TRIGGER {1} ON REPLICATION_CONFIG FOR INSERT AS BEGIN PRINT 0 END')
GO
ALTER TRIGGER {1} ON REPLICATION_CONFIG FOR INSERT, UPDATE
AS
IF @@ROWCOUNT = 0 RETURN
IF TRIGGER_NESTLEVEL(@@PROCID) > 1 RETURN

SET NOCOUNT ON

-- триггер вызван при репликации, завершить его работу
IF DBO.FN_CONTEXT_REPLICATION_CONTEXT() = 1
    RETURN

{0}

-- записи в триггере
CREATE TABLE #AFFECTED_ROW (ID_ROW_GLOBAL UNIQUEIDENTIFIER, ID_STORE BIGINT, ID_CONTRACTOR BIGINT, ID_REPLICATION_NETWORK UNIQUEIDENTIFIER)

INSERT #AFFECTED_ROW (ID_ROW_GLOBAL, ID_REPLICATION_NETWORK)
    SELECT DISTINCT F.ID_REPLICATION_CONFIG, NULL 
        from
            INSERTED RC
            CROSS APPLY DBO.FN_REPLICATION_CONFIG_TO_LIST_BY_REPLICATION_CONFIG_CHANGED(RC.ID_REPLICATION_CONFIG) F

-- запуск процы подготовки
EXEC DBO.REPL_SET_PREPARED_REPLICATION_CONFIG

RETURN
GO
", triggerPreScript, sTrigGeneral);

			return sb.ToString();
		}
	}
}
