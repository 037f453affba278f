/*
 * Builds T-SQL text for procedures that export rows of a replicated table, keyed by the temp table
 * #<TableName>$ROWS. The general variant selects all matching rows at once and returns one result
 * row describing one file. The snapshot variant splits the keys into batches and selects each
 * batch as a numbered file. Both public methods store the table in the repTable field before
 * calling BodyScript, which reads that field to build the column list, so that assignment must
 * come first. Each script ends with RETURN 0 and GO.
 */
using ralraRex.Replication;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace ReplicationLib.SqlScript
{
    public class REPL_TABLE_EXPORT
    {
        /// <summary>
        /// Set by each public generator and read by BodyScript; it holds whatever table was passed
        /// last, including null.
        /// </summary>
        private RepTable repTable;

        public string GeneralExport(RepTable repTable)
        {
            // Assigned before the null check, so a null argument also leaves the field null.
            this.repTable = repTable;
            if (repTable == null)
            {
                ReplLog.ShowInfo("Не задана таблица!");
                return string.Empty;
            }
            // Tables not flagged for export give an empty script, the same result as a null table.
            if (!repTable.GenExportProc)
                return string.Empty;

            var procedureName = string.Format("REPL_{0}_EXPORT", repTable.TableAlias);
            var sb = new System.Text.StringBuilder();
            sb.Append(ScriptUtils.ProcedureBeg(procedureName, null));

            sb.AppendLine("DECLARE @ROWCOUNT INT");

            if (!string.IsNullOrEmpty(repTable.ScriptExportBeforeBody))
            {
                sb.AppendLine();
                sb.Append(repTable.ScriptExportBeforeBody);
            }

            if (!string.IsNullOrEmpty(repTable.ScriptExportBeforeBodyGeneral))
            {
                sb.AppendLine();
                sb.Append(repTable.ScriptExportBeforeBodyGeneral);
                sb.AppendLine();
            }

            sb.AppendLine();
            sb.Append(BodyScript());
            // The inner join limits output to keys listed in the temp table, and DISTINCT stops a
            // key listed several times from repeating its row.
            sb.AppendFormat("   INNER JOIN (SELECT DISTINCT [{0}] FROM #{1}$ROWS) TMP\r\n", repTable.PrimaryKeyForTableROWS, repTable.TableName);
            sb.AppendFormat("       ON TMP.[{0}] = TAB.[{0}]\r\n", repTable.PrimaryKeyForTableROWS);

            if (!string.IsNullOrEmpty(repTable.ExportTableFilter))
                sb.AppendFormat("WHERE {0}\r\n", repTable.ExportTableFilter);

            sb.AppendLine();
            // @@ROWCOUNT must be read right after the SELECT, since any later statement would
            // overwrite it.
            sb.AppendLine("SET @ROWCOUNT = @@ROWCOUNT");

            // General export writes one file, so FILE_NAME is just the table name.
            var str = string.Format(@"
SELECT 
    '{0}' AS [TABLE_NAME],
    @ROWCOUNT AS [ROWCOUNT],
    '{0}' AS [FILE_NAME], 
    '{1}' AS IMPORT_PROCEDURE,
    '{2}' AS LOAD_DATA_PROCEDURE,
    CAST(0 AS BIT) AS SKIP_CAN_IMPORT
", repTable.TableName, repTable.ImportProcName(EReplicationType.General), repTable.LoadDataProcName(EReplicationType.General));
            sb.Append(str);

            if (!string.IsNullOrEmpty(repTable.ScriptExportAfterBodyGeneral))
            {
                sb.AppendLine();
                sb.Append(repTable.ScriptExportAfterBodyGeneral);
            }
            sb.AppendLine();
            sb.AppendLine("RETURN 0");
            sb.AppendLine("GO");
            return sb.ToString();
        }

        public string StartExport(RepTable repTable)
        {
            this.repTable = repTable;
            if (repTable == null)
            {
                ReplLog.ShowInfo("Не задана таблица!");
                return string.Empty;
            }
            if (!repTable.GenExportProc)
                return string.Empty;

            var procedureName = string.Format("REPL_SNAPSHOT_{0}_EXPORT", repTable.TableAlias);
            var sb = new System.Text.StringBuilder();
            sb.Append(ScriptUtils.ProcedureBeg(procedureName, null));
            // An empty key table makes the procedure return at once with no result rows.
            sb.AppendFormat("\nIF NOT EXISTS(SELECT * FROM #{0}$ROWS) RETURN 0\n", repTable.TableName);

            if (!string.IsNullOrEmpty(repTable.ScriptExportBeforeBody))
            {
                sb.AppendLine();
                sb.Append(repTable.ScriptExportBeforeBody);
            }

            // The loop first clears FILE_NUMBER, then on each pass tags up to 3000 untagged
            // distinct keys with the current number. When nothing is left, the UPDATE's @@ROWCOUNT
            // is 0 and the loop exits; for example, 7000 keys give files 1, 2 and 3 holding 3000,
            // 3000 and 1000 keys.
            var str =
string.Format(@"
DECLARE @FILE_NUMBER INT
SET @FILE_NUMBER = 1

UPDATE #{0}$ROWS SET FILE_NUMBER = NULL

WHILE 1 = 1 BEGIN
    -- пометить порцию для выгрузки
    
    UPDATE #{0}$ROWS SET FILE_NUMBER = @FILE_NUMBER 
        WHERE {1} IN (SELECT distinct top 3000 {1} from #{0}$ROWS WHERE FILE_NUMBER IS NULL)


    IF @@ROWCOUNT = 0 
        BREAK

    " , repTable.TableName, repTable.PrimaryKeyLocal);
            sb.Append(str);
            // The four-space indent places the generated SELECT inside the loop body.
            sb.Append(BodyScript("    "));

            // Each batch selects only rows whose key carries the current number. Its FILE_NAME is
            // the plain table name for batch 1 and gains a suffix after that, so table T's third
            // batch is T_3.
            str =
string.Format(@"        
    WHERE EXISTS (SELECT * FROM #{0}$ROWS TMP WHERE TMP.[{1}] = TAB.[{1}]
                      AND TMP.FILE_NUMBER = @FILE_NUMBER)
    
    DECLARE @ROWCOUNT INT
    SET @ROWCOUNT = @@ROWCOUNT
    SELECT 
        '{0}' AS [TABLE_NAME], 
        @ROWCOUNT AS [ROWCOUNT],
        '{0}' + CASE WHEN @FILE_NUMBER = 1 THEN ''  ELSE '_' + CAST(@FILE_NUMBER AS VARCHAR(10)) END AS [FILE_NAME],
        '{2}' AS IMPORT_PROCEDURE,
        '{3}' AS LOAD_DATA_PROCEDURE,
        CAST(0 AS BIT) AS SKIP_CAN_IMPORT,
        CAST(@FILE_NUMBER AS INT) AS FILE_NUMBER
       
    SET @FILE_NUMBER = @FILE_NUMBER + 1
END

SET ROWCOUNT 0", repTable.TableName, repTable.PrimaryKeyLocal, 
                repTable.ImportProcName(EReplicationType.Snapshot),
                repTable.LoadDataProcName(EReplicationType.Snapshot));

            sb.Append(str);

            sb.AppendLine();
            sb.AppendLine("RETURN 0");
            sb.AppendLine("GO");

            return sb.ToString();
        }

        string BodyScript()
        {
            return BodyScript("");
        }

        /// <summary>
        /// Emits SELECT, one line per exported field, then FROM [table] TAB, with every line
        /// prefixed by intention. A custom field with an expression becomes Name = expression, and
        /// any other field becomes TAB.[Name].
        /// </summary>
        string BodyScript(string intention)
        {
            var sb = new System.Text.StringBuilder();
            if (intention == null)
                intention = "";

            sb.AppendLine(intention + "SELECT");
            // Validation problems only go to trace output, and the script is built regardless.
            var eCheckResult = RepTableValidate.Validate(repTable);
            if (eCheckResult != null)
            {
                System.Diagnostics.Trace.WriteLine(eCheckResult);
            }
            var list = new List<RepTableField>();
            foreach (var field in repTable.TableFields)
            {
                if (field.Export)
                    list.Add(field);
            }
            // The last exported field gets no trailing comma; with no exported fields the SELECT
            // list stays empty.
            RepTableField fieldToExclude = null;
            if (list.Count > 0)
            {
                fieldToExclude = list[list.Count - 1];
            }
            foreach (var field in list)
            {
                if (field.Custom && !string.IsNullOrEmpty(field.ExpressionText))
                {
                    sb.AppendFormat("{2}    {0} = {1}", field.Name, field.ExpressionText, intention);
                }
                else
                {
                    sb.AppendFormat("{1}    TAB.[{0}]", field.Name, intention);
                }

                // This is a reference comparison, so only the final list entry loses its comma.
                if (field != fieldToExclude)
                    sb.Append(",");
                sb.AppendLine();
            }
            sb.AppendFormat("{1}FROM [{0}] TAB\r\n", repTable.TableName, intention);
            return sb.ToString();
        }
    }
}
