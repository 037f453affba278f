/*
 * Builds the text of a stored procedure REPL_<alias>_IMPORT_TRANSFER for one table, which
 * validates incoming rows during import and moves ownership to this contractor. The constructor
 * stores the configuration, and Execute decides whether the procedure applies, then wraps the body
 * from OwnerTransfer between the ScriptUtils.ProcedureBeg header and RETURN 0/GO. Execute returns
 * an empty string when generation is switched off for the current mode. It returns null for
 * non-root tables, for tables without an active transfer-enabled document, and for snapshot
 * configurations, so text is produced only for non-snapshot ones.
 */
namespace ReplicationLib.SqlScript
{
    /// <summary>
    /// формирует процедуру импорта с передачей прав на данные
    /// </summary>
    public class REPL_TABLE_IMPORT_TRANSFER
    {
        /// <summary>
        /// conf
        /// </summary>
        private RepConfig repConfig;

        /// <summary>
        ///  init conf
        /// </summary>
        /// <param name="_repConf">conf</param>
        public REPL_TABLE_IMPORT_TRANSFER(RepConfig _repConf)
        {
            this.repConfig = _repConf;
        }

        /// <summary>
        ///  Формирует хранимую процедуру импорта с передачей прав на данные
        /// </summary>
        /// <param name="repTable">запись из RepTable</param>
        public string Execute(RepTable repTable)
        {
            // A missing table is an error rather than an empty result.
            if (repTable == null)
            {
                throw new System.Exception("Не задана таблица для создания скрипта IMPORT!");
            }

            // When import procedure generation is off for the current mode (general or snapshot),
            // the result is an empty string, while the later exits return null.
            if (repConfig.IsSnapshot == false && !repTable.GenImportProcGeneral)
                return string.Empty;
            if (repConfig.IsSnapshot && !repTable.GenImportProcSnapshot)
                return string.Empty;
            if (!repTable.IsRootObjectTable)
                return null;

            RepDocument repDocument = repConfig.GetRepDocumentIfActive(repTable.TableName);
            // Only an active document with owner transfer enabled gets the procedure, and the
            // document is looked up by the table's name.
            if (repDocument == null || !repDocument.EnableOwnerTransfer)
                return null;

            if (this.repConfig.IsSnapshot)
            {
                return null;
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // For a TableAlias of DOC, the name becomes REPL_DOC_IMPORT_TRANSFER.
            string procName = string.Format("REPL_{0}_IMPORT_TRANSFER", repTable.TableAlias);

            System.Collections.Generic.List<string> parDescr = new System.Collections.Generic.List<string>();
            // The separating comma is part of the first declaration's text, and the last
            // declaration has none.
            parDescr.Add("@ID_REPLICATION_SESSION UNIQUEIDENTIFIER,");
            parDescr.Add("@OWNER_MODE_IS_ACTIVE BIT");

            sb.Append(ScriptUtils.ProcedureBeg(procName, parDescr));
            sb.AppendLine("");

            sb.Append(this.OwnerTransfer(repTable, repDocument));

            sb.AppendLine(@"");
            sb.AppendLine("RETURN 0");
            sb.AppendLine("GO");

            return sb.ToString();
        }

        /// <summary>
        /// алгоритм передачи прав на данные
        /// </summary>
        /// <param name="repTable">объект конфигурации - таблица</param>
        /// <param name="repDocument">объект конфигурации - документ</param>
        private string OwnerTransfer(RepTable repTable, RepDocument repDocument)
        {
            // The generated body exits when @OWNER_MODE_IS_ACTIVE is 0. Otherwise it copies every
            // row of the temporary import table into @VALIDATED, paired by global key with the
            // local row. The LEFT JOIN leaves the local columns NULL for rows not yet present
            // locally, and those new rows pass both checks.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Error 6 flags an existing row whose local version is not below the remote one: local
            // 5 against remote 5 fails, and remote 6 passes. Error 7 flags an existing row whose
            // owners differ while a transfer target is set; a NULL owner makes <> unknown, so such
            // rows are not flagged. Flagged rows are logged, removed and marked
            // OWNER_TRANSFER_VALID = 0, and a row hitting both checks is logged twice. Of the
            // rest, only rows targeting FN_CONTRACTOR_SELF_GLOBAL() get owner, target and version
            // rewritten in the temporary table, are logged as message 16, and are recorded in
            // #REPL_SESSION_OWNER_TRANSFER.
            string templ = @"IF @OWNER_MODE_IS_ACTIVE = 0
    RETURN
-- временная таблица для строк, прошедщих валидацию по правам владельца
DECLARE @VALIDATED TABLE
(
    ID_ROW_GLOBAL_REMOTE UNIQUEIDENTIFIER NOT NULL,
    ROW_VERSION_REMOTE INT NULL,
    ID_ROW_OWNER_REMOTE UNIQUEIDENTIFIER NULL,
    ID_ROW_OWNER_TO_REMOTE UNIQUEIDENTIFIER NULL,
    ID_ROW_GLOBAL_LOCAL UNIQUEIDENTIFIER NULL,
    ROW_VERSION_LOCAL INT NULL,
    ID_ROW_OWNER_LOCAL UNIQUEIDENTIFIER NULL,
    ID_ROW_OWNER_TO_LOCAL UNIQUEIDENTIFIER NULL
)

-- считаем все записи в сессии валидными
INSERT INTO @VALIDATED
(
    ID_ROW_GLOBAL_REMOTE,
    ROW_VERSION_REMOTE,
    ID_ROW_OWNER_REMOTE,
    ID_ROW_OWNER_TO_REMOTE,
    ID_ROW_GLOBAL_LOCAL,
    ROW_VERSION_LOCAL,
    ID_ROW_OWNER_LOCAL,
    ID_ROW_OWNER_TO_LOCAL
)
SELECT
	R.{1} AS ID_ROW_GLOBAL_REMOTE,
	R.ROW_VERSION AS ROW_VERSION_REMOTE,
	R.ID_ROW_OWNER AS ID_ROW_OWNER_REMOTE,
	R.ID_ROW_OWNER_TO AS ID_ROW_OWNER_TO_REMOTE,
	L.{1} AS ID_ROW_GLOBAL_LOCAL,
	L.ROW_VERSION AS ROW_VERSION_LOCAL,
	L.ID_ROW_OWNER AS ID_ROW_OWNER_LOCAL,
	L.ID_ROW_OWNER_TO AS ID_ROW_OWNER_TO_LOCAL
FROM {2} R LEFT JOIN {0} L ON (L.{1} = R.{1})

-- вставляем в лог ошибок строки, невалидные по версии (ОШИБКА 6)
INSERT OWNER_TRANS_LOG(ID_OWNER_TRANS_MESSAGE, ID_REPLICATION_SESSION, ID_TABLE, ID_ROW_GLOBAL, ID_ROW_OWNER, ID_ROW_OWNER_TO)
SELECT
    6 AS ID_OWNER_TRANS_MESSAGE,
    @ID_REPLICATION_SESSION AS ID_REPLICATION_SESSION,
    {3},
    V.ID_ROW_GLOBAL_REMOTE AS ID_ROW_GLOBAL,
    V.ID_ROW_OWNER_REMOTE AS ID_ROW_OWNER,
    V.ID_ROW_OWNER_TO_REMOTE AS ID_ROW_OWNER_TO
FROM @VALIDATED V
WHERE (V.ID_ROW_GLOBAL_LOCAL IS NOT NULL)
    AND (V.ROW_VERSION_LOCAL >= V.ROW_VERSION_REMOTE)

-- вставляем в лог ошибок строки, невалидные по владельцу (ОШИБКА 7)
INSERT OWNER_TRANS_LOG(ID_OWNER_TRANS_MESSAGE, ID_REPLICATION_SESSION, ID_TABLE, ID_ROW_GLOBAL, ID_ROW_OWNER, ID_ROW_OWNER_TO)
SELECT
    7 AS ID_OWNER_TRANS_MESSAGE,
    @ID_REPLICATION_SESSION AS ID_REPLICATION_SESSION,
    {3},
    V.ID_ROW_GLOBAL_REMOTE AS ID_ROW_GLOBAL,
    V.ID_ROW_OWNER_REMOTE AS ID_ROW_OWNER,
    V.ID_ROW_OWNER_TO_REMOTE AS ID_ROW_OWNER_TO
FROM @VALIDATED V
WHERE (V.ID_ROW_GLOBAL_LOCAL IS NOT NULL)
    AND (V.ID_ROW_OWNER_LOCAL <> V.ID_ROW_OWNER_REMOTE)
    AND (V.ID_ROW_OWNER_TO_REMOTE IS NOT NULL)

-- удаляем из списка валидных по ошибке 6
DELETE V FROM @VALIDATED V
WHERE (V.ID_ROW_GLOBAL_LOCAL IS NOT NULL)
    AND (V.ROW_VERSION_LOCAL >= V.ROW_VERSION_REMOTE)

-- удаляем из списка валидных по ошибке 7
DELETE V FROM @VALIDATED V
WHERE (V.ID_ROW_GLOBAL_LOCAL IS NOT NULL)
    AND (V.ID_ROW_OWNER_LOCAL <> V.ID_ROW_OWNER_REMOTE)
    AND (V.ID_ROW_OWNER_TO_REMOTE IS NOT NULL)

-- помечаем во временных таблицах импорта все невалидные объекты /* TEMPLATE: INVALIDATE OBJECT STRUCTURE */	

UPDATE {2}
SET [OWNER_TRANSFER_VALID] = 0
WHERE {1} NOT IN (SELECT V.ID_ROW_GLOBAL_REMOTE FROM @VALIDATED V)

-- оставляем во временной таблице валидных строк только те, по которым надо передавать права
DELETE V FROM @VALIDATED V
WHERE (V.ID_ROW_OWNER_TO_REMOTE <> DBO.FN_CONTRACTOR_SELF_GLOBAL())
    OR (V.ID_ROW_OWNER_TO_REMOTE IS NULL)

-- обновляем права строки
UPDATE {2} SET
	ID_ROW_OWNER = V.ID_ROW_OWNER_TO_REMOTE,
	ID_ROW_OWNER_TO = NULL,
	ROW_VERSION = V.ROW_VERSION_REMOTE
FROM {2} INNER JOIN @VALIDATED V ON ({2}.{1} = V.ID_ROW_GLOBAL_REMOTE)

-- вставляем в лог ошибок строки, с переданными правами (СООБЩЕНИЕ 16)
INSERT OWNER_TRANS_LOG(ID_OWNER_TRANS_MESSAGE, ID_REPLICATION_SESSION, ID_TABLE, ID_ROW_GLOBAL, ID_ROW_OWNER, ID_ROW_OWNER_TO)
SELECT
    16 AS ID_OWNER_TRANS_MESSAGE,
    @ID_REPLICATION_SESSION AS ID_REPLICATION_SESSION,
    {3},
    V.ID_ROW_GLOBAL_REMOTE AS ID_ROW_GLOBAL,
    V.ID_ROW_OWNER_REMOTE AS ID_ROW_OWNER,
    V.ID_ROW_OWNER_TO_REMOTE AS ID_ROW_OWNER_TO
FROM @VALIDATED V

-- записываем во временную таблицу, что передача прав по объекту успешна
INSERT INTO #REPL_SESSION_OWNER_TRANSFER
(
    ID_ROW_GLOBAL,
	ID_TABLE,
    ID_ROW_OWNER_OLD,
	ID_ROW_OWNER_NEW,
	ID_REPLICATION_SESSION
)
SELECT
	V.ID_ROW_GLOBAL_REMOTE,
	{3},
    V.ID_ROW_OWNER_REMOTE,
	V.ID_ROW_OWNER_TO_REMOTE,
    @ID_REPLICATION_SESSION
FROM @VALIDATED V
";
            // Table-specific SQL that marks invalid objects in the related temporary tables is
            // produced by the table object.
            string tblInv = repTable.GenerateObjectInvalidateOwnerTransferScript();

            // The inserted text goes into the template before string.Format runs, so any braces in
            // it are read as format items.
            templ = templ.Replace("/* TEMPLATE: INVALIDATE OBJECT STRUCTURE */", tblInv);

            // Placeholders are {0} table name, {1} global primary key column, {2} temporary import
            // table, and {3} table number, which is written as ID_TABLE in the log and transfer
            // records.
            sb.Append(string.Format(templ,
                repTable.TableName,
                repTable.PrimaryKeyGlobal,
                repTable.TempTable,
                repDocument.TableNumber,
                repTable.GetRepTableField(repTable.PrimaryKeyGlobal).SqlType()));
            return sb.ToString();
        }
    }
}
