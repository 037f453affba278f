/*
 * Builds the SQL for a snapshot export by filling placeholders in a template string. Execute calls
 * Export, which walks the import tables and then the active documents, collecting four blocks of
 * SQL in separate StringBuilders. The temp-table definitions, the prepare procedures that fill
 * those temp tables, and the ordered list of export calls all use the same name,
 * #<TableName>$ROWS. They only line up when import table names and document table names match.
 * Each block then replaces its comment placeholder in the template.
 */
using System;
using System.Text;
using ralraRex.MetaData.Core;
using ReplicationLib.SqlScript;
using ralraRex.CommonEx;
using ralraRex.MetaData.Server;

namespace ReplicationLib {
public class REPL_SNAPSHOT {
    /// <summary>
    /// Only the export pass runs. The returned text is the template with its snapshot-export
    /// placeholders filled in.
    /// </summary>
    public string Execute(RepConfig repConfig, string template) {
        template = Export(repConfig, template);
        return template;
    }

    private string Import(RepConfig repConfig, string template) {

        REPL_SESSION_IMPORT sessionImport = new REPL_SESSION_IMPORT();

        StringBuilder inherit = new StringBuilder();

        int i = 0;
        foreach (RepConfigTableImport configTable in repConfig.ImportTables) {
            RepTable repTable = repConfig.Parent.RepTableByName(configTable.TableName);

            if (i++ > 0 && repTable.CreateReplaceRefTable) {
                inherit.AppendLine();
            }
            sessionImport.CreateIdentityMap( inherit, repTable);
        }

        return template;
    }

    static string ShieldingSqlCharacters(string aText) {
        return string.IsNullOrEmpty(aText) == false ? aText.Replace("'", "''") : "NULL";
    }

    private string Export(RepConfig repConfig, string template) {
        REPL_SESSION_EXPORT_SNAPSHOT sessionExport = new REPL_SESSION_EXPORT_SNAPSHOT();

        StringBuilder tempObject = new StringBuilder();
        StringBuilder prepareProc = new StringBuilder();
        StringBuilder procList = new StringBuilder();
        StringBuilder prepareList = new StringBuilder();

        // This seed row selects nothing, but it fixes the column names OrderBy and SqlCmd for the
        // UNION rows added below. The list stays valid SQL when there are no import tables.
        prepareList.AppendLine("SELECT OrderBy=0, [SqlCmd]='' WHERE 1=0");
        // q numbers the import tables from 1 in configuration order and becomes OrderBy. With
        // tables A then B, A's export call sorts before B's.
        int q = 0;
        foreach (RepConfigTableImport configTable in repConfig.ImportTables) {

            q++;
            RepTable repTable = repConfig.Parent.RepTableByName(configTable.TableName);

            RepTableField primaryKeyRepl = repTable.PrimaryKeyField();
            // For each import table: drop any existing temp table, create an empty one with a key
            // column of the primary key's SQL type plus FILE_NUMBER, then index the key column.
            tempObject.AppendFormat(
@"IF OBJECT_ID(''tempdb..#{2}$ROWS'') is not null drop table [#{2}$ROWS] 
SELECT CONVERT({0}, NULL) AS {1}, CONVERT(SMALLINT, NULL) AS FILE_NUMBER INTO [#{2}$ROWS] WHERE 1 = 0
CREATE INDEX IX_#{2}$ROWS${1} ON #{2}$ROWS ({1})

", UtilsEx.Key(primaryKeyRepl.SqlType()), primaryKeyRepl.Name, repTable.TableName);

            // An export call is listed only when its temp table holds at least one row, so tables
            // with no rows are skipped.
            prepareList.AppendFormat(
    "UNION SELECT {1}, 'EXEC DBO.[REPL_SNAPSHOT_{0}_EXPORT]' WHERE EXISTS(SELECT * FROM [#{0}$ROWS])\r\n", repTable.TableName, q);
        }
        prepareList.AppendLine(@"ORDER BY OrderBy");


        foreach (RepDocument configDocument in repConfig.DocumentsListActive()) {
            RepTable repTableMain = configDocument.Parent.Parent.RepTableByName(configDocument.TableName, true);
            string filter = "";
            // The document's filter is wrapped in parentheses and ANDed after the NOT EXISTS test,
            // so an OR inside it cannot widen the rest of the condition.
            if (string.IsNullOrEmpty(configDocument.ScriptExportFilter) == false) {
                filter = string.Format("AND ({0}) \n", configDocument.ScriptExportFilter);
            }
            // The procedure is first created as a stub when missing and then always ALTERed, so
            // the script can be run again. It returns 0 early when FN_IsTableExportByUserSetup
            // rejects this document's TableNumber.
            procList.AppendFormat(
@"--><-- 118111_REPL_SNAPSHOT_{0}_PREPARE --><--
IF OBJECT_ID('DBO.[REPL_SNAPSHOT_{0}_PREPARE]') IS NULL BEGIN 
    EXEC('CREATE PROCEDURE DBO.[REPL_SNAPSHOT_{0}_PREPARE] AS RETURN') 
    GRANT EXEC ON [DBO].[REPL_SNAPSHOT_{0}_PREPARE] TO [PUBLIC]  
END 
GO 
ALTER PROCEDURE DBO.REPL_SNAPSHOT_{0}_PREPARE 
    @ID_REPLICATION_CONFIG UNIQUEIDENTIFIER = null,  
    @REPLICATION_SNAPSHOT_CONFIG XML = null  
AS  

IF dbo.FN_IsTableExportByUserSetup (@ID_REPLICATION_CONFIG, @REPLICATION_SNAPSHOT_CONFIG, {1}) = 0 RETURN 0 

RAISERROR ('@Title:{2}',0,1) WITH NOWAIT 

DECLARE @ID_CONTRACTOR_SELF_GLOBAL UNIQUEIDENTIFIER
DECLARE  @ID_CONTRACTOR_SELF BIGINT
DECLARE @ID_CONTRACTOR_GLOBAL UNIQUEIDENTIFIER, @ID_CONTRACTOR BIGINT, @CONTRACTOR_NAME VARCHAR(100) 

SELECT @ID_CONTRACTOR_GLOBAL = ID_CONTRACTOR_GLOBAL 
    FROM REPLICATION_CONFIG 
    WHERE ID_REPLICATION_CONFIG = @ID_REPLICATION_CONFIG 

SELECT TOP 1 
    @ID_CONTRACTOR_SELF_GLOBAL = ID_CONTRACTOR_GLOBAL, 
    @ID_CONTRACTOR_SELF = ID_CONTRACTOR 
    FROM CONTRACTOR  
    WHERE ID_CONTRACTOR = DBO.FN_CONST_CONTRACTOR_SELF() 

SELECT TOP 1  
    @ID_CONTRACTOR = ID_CONTRACTOR,  
    @CONTRACTOR_NAME = CONTRACTOR.NAME 
    FROM CONTRACTOR  
    WHERE ID_CONTRACTOR_GLOBAL = @ID_CONTRACTOR_GLOBAL 

",
          configDocument.TableName,
          configDocument.TableNumber,
          ShieldingSqlCharacters(configDocument.TableComment)
          );

            // Adds distinct local keys that are not already in the temp table. Running the
            // procedure again, or a second document on the same table, does not duplicate keys.
            string script =
@"{0}INSERT INTO #{1}$ROWS ({2}) 
    SELECT DISTINCT T.{2}  
        FROM {1} T 
        WHERE NOT EXISTS (SELECT * FROM #{1}$ROWS R WHERE R.{2} = T.{2}) 
        {3} 
";
            procList.AppendFormat(script, 
                UtilsEx.AddComment(configDocument.TableComment),
                configDocument.TableName,
                repTableMain.PrimaryKeyLocal,
                filter
                );
            procList.AppendLine();
            procList.AppendLine();

            // Statements for the document's export tables are appended into the same procedure
            // body, before the GO that ends it.
            sessionExport.AddChildRecursive(0, 
                configDocument.ExportTablesAll(), 
                procList, Guid.Empty,
                configDocument.TableName);

            procList.AppendLine("GO");
            procList.AppendLine();


            // Each active document adds one progress step and one call to its prepare procedure.
            prepareProc.AppendFormat(
@"
SET @TableIndex = @TableIndex+1 
RAISERROR ('@Progress:%d',0,1,@TableIndex) WITH NOWAIT 
EXEC DBO.[REPL_SNAPSHOT_{0}_PREPARE] @ID_REPLICATION_CONFIG, @REPLICATION_SNAPSHOT_CONFIG 
", configDocument.TableName);


        }



        template = template.Replace("/*SNAPSHOT_EXPORT_CREATE_TEMP_OBJECTS_TEMPLATE*/",
            tempObject.ToString()
            );

        // This is read only after the loop, so it reflects every AddChildRecursive call made on
        // sessionExport.
        template = template.Replace("/*SNAPSHOT_EXPORT_CREATE_PREPARE_INHERIT_PROC_TEMPLATE*/",
            sessionExport.GetReplXxxPrepareInheritProcBody
            );


        template = template.Replace("/*SNAPSHOT_EXPORT_CREATE_PREPARE_PROC_TEMPLATE*/",
            procList.ToString()
            );

        // This count equals the number of @TableIndex steps emitted into prepareProc, one per
        // active document.
        template = template.Replace("/*SNAPSHOT_EXPORT_@TableCount*/",
            repConfig.DocumentsListActive().Count.ToString()
            );


        template = template.Replace("/*SNAPSHOT_EXPORT_RUN_FILL_PROC_TEMPLATE*/",
            prepareProc.ToString()
            );

        template = template.Replace(
            "/*SNAPSHOT_EXPORT_CREATE_LIST_EXPORT_TABLES_TEMPLATE*/",
            prepareList.ToString()
        );


        return template;
    }
}
}
