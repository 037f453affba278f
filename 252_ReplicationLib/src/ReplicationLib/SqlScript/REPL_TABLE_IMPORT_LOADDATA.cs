/*
 * Generates the script of a stored procedure that loads XML rows into a table's temp table.
 * Execute returns an empty string when generation is switched off for the current mode (snapshot
 * or general). Otherwise InitializeList rebuilds the field lists for the table, and
 * LoadTableFromXml turns them into an OPENXML insert. After that come any after-load script,
 * RETURN 0 and GO. Each instance reuses its list fields across calls, so each Execute overwrites
 * them.
 */
using System.Collections.Generic;

namespace ReplicationLib.SqlScript {
    
    //Процедура загрузки из xml строки таблицы во временную таблицу
    public class REPL_TABLE_IMPORT_LOADDATA {

        List<RepTableField> insertList;
        List<RepTableField> variableList;
        Dictionary<string, RepTableRef> refDict;
        RepTableField insertLast;
        RepTableField variableLast;

        RepConfig repConfig;

        public REPL_TABLE_IMPORT_LOADDATA(RepConfig _repConf) {
            repConfig = _repConf;
        }

        public string Execute(RepTable repTable) {
            return Execute(repTable, true);
        }


        /// <summary>
        /// The flag checks apply only when checkGenImportProc is true. Passing false always
        /// generates the script. A null table throws before any check.
        /// </summary>
        public string Execute(RepTable repTable, bool checkGenImportProc) {
            if (repTable == null) {
                throw new System.Exception("Не задана таблица для создания скрипта IMPORT!");
            }

            if (checkGenImportProc && repConfig.IsSnapshot == false && repTable.GenImportProcGeneral == false) {
                return string.Empty;
            }
            if (checkGenImportProc && repConfig.IsSnapshot == true && repTable.GenImportProcSnapshot == false) {
                return string.Empty;
            }


            InitializeList(repTable);

            // The generated column lists need at least one column, so a table whose fields are all
            // excluded is rejected here.
            if (variableList.Count == 0) {
                throw new System.Exception("Не заданы столбцы для импорта:" + repTable.ToString());
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder();


            string procName;
            if (repConfig.IsSnapshot) {
                procName = string.Format("REPL_SNAPSHOT_{0}_IMPORT_LOADDATA", repTable.TableAlias);
            }
            else {
                procName = string.Format("REPL_{0}_IMPORT_LOADDATA", repTable.TableAlias);
            }

            List<string> parameters = new List<string>();
            parameters.Add("@XML_DATA NTEXT");
            sb.Append(ScriptUtils.ProcedureBeg(procName, parameters));


            sb.AppendLine("");
            sb.Append(LoadTableFromXml(repTable));
            sb.AppendLine("");

            if (string.IsNullOrEmpty(repTable.ScriptAfterLoadInTempTable) == false) {
                sb.Append(repTable.ScriptAfterLoadInTempTable);
                sb.AppendLine("");
                sb.AppendLine("");
            }

            sb.AppendLine("RETURN 0");

            sb.AppendLine("GO");

            return sb.ToString();

        }

        /// <summary>
        /// True as soon as any document on the same table name has BroadcastChangesFromPeriferia
        /// set.
        /// </summary>
        private bool BroadcastChanges(RepTable repTable) {
            foreach (RepDocument document in repConfig.DocumentsList) {
                if (repTable.TableName == document.TableName) {
                    if (document.BroadcastChangesFromPeriferia) {
                        return true;
                    }
                }
            }
            return false;
        }




        /// <summary>
        /// variableList takes every field that is imported, exported or part of the local or global
        /// primary key. variableLast marks the final one, so the generator knows where to stop
        /// writing commas.
        /// </summary>
        private void InitializeList(RepTable repTable) {
            insertList = new List<RepTableField>();
            variableList = new List<RepTableField>();
            refDict = new Dictionary<string, RepTableRef>();
            foreach (RepTableField field in repTable.TableFields) {
                if (field.Import) {
                    insertLast = field;
                    insertList.Add(field);
                }

                if (field.Import ||
                    repTable.IsPrimaryKeyLocal(field) ||
                    repTable.IsPrimaryKeyGlobal(field) ||
                    field.Export) {
                    variableLast = field;
                    variableList.Add(field);
                }
            }

            RepTableField tFieldLocal;
            foreach (RepTableRef tableRef in repTable.TableRefs) {
                tFieldLocal = repTable.GetRepTableField(tableRef.KeyFieldLocal, true);
                // Only imported references whose local key is not UNIQUEIDENTIFIER are kept.
                // Dictionary.Add throws if two references produce the same key.
                if (tFieldLocal.Import && tFieldLocal.SqlType2() != ESqlType.UNIQUEIDENTIFIER) {
                    string keyRef = UtilsEx.Key(tableRef.KeyFieldLocal);
                    refDict.Add(keyRef, tableRef);
                }
            }


        }




        private string LoadTableFromXml(RepTable repTable) {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            System.Text.StringBuilder tbField = new System.Text.StringBuilder();
            System.Text.StringBuilder tbXml = new System.Text.StringBuilder();

            // The column list gets a comma after each field except the last. The WITH list pairs
            // each field's name, its SQL type and the field name as its column pattern, and closes
            // with ')' after the last field. For fields ID and NAME, the WITH list reads "[ID]
            // <type> 'ID'," and "[NAME] <type> 'NAME')".
            foreach (RepTableField field in variableList) {
                tbField.AppendFormat("        [{0}]", field.Name);
                tbField.AppendLine(field == variableLast ? "" : ",");

                tbXml.AppendFormat("        [{0}] {1} '{0}'", field.Name, field.SqlType());
                tbXml.AppendLine(field == variableLast ? ")" : ",");

            }

            // The XML is parsed once into a document handle, read through OPENXML from every ROW
            // under the table-name element, and then released.
            sb.AppendLine("DECLARE @HDOC INT");
            sb.AppendLine("EXEC SP_XML_PREPAREDOCUMENT @HDOC OUTPUT, @XML_DATA");

            sb.AppendFormat("    INSERT {0}(\r\n", repTable.TempTable);
            sb.Append(tbField);
            sb.AppendLine("    )");

            sb.AppendLine("    SELECT");
            sb.Append(tbField);
            sb.AppendFormat("    FROM OPENXML(@HDOC, '//{1}/ROW') WITH(\r\n", repTable.TempTable, repTable.TableName);
            sb.Append(tbXml);

            sb.AppendLine("EXEC SP_XML_REMOVEDOCUMENT @HDOC");
            return sb.ToString();
        }

    }
}
