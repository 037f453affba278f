/*
 * Checks replication settings for setup errors and collects readable messages instead of throwing,
 * so one pass reports every problem found. The configuration-level Validate runs the per-table
 * check for each table and then the per-config check for each config, joining all text. The
 * per-config check looks at export structure Ids and parents, replication versions, trigger and
 * model pairs, duplicate import tables and the place of CRC_EXCHANGE. ValidateMsg wraps one
 * config's result in a header and sends it to Trace. The per-table check covers keys, field types,
 * identity references, export structure fields and root-table options.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace ReplicationLib
{
    public class RepTableValidate
    {
        /// <summary>
        /// All table messages come before all config messages, each in list order. A table without
        /// errors yields null, which StringBuilder.Append adds as nothing, so an empty result means
        /// nothing was found.
        /// </summary>
        public static string Validate(RepConfiguration conf)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            foreach (RepTable rt in conf.RepTableList)
            {
                sb.Append(Validate(rt));
            }

            foreach (RepConfig rc in conf.RepConfigList)
            {
                sb.Append(Validate(rc));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns an empty string when no check fires; the trigger and model check and the version
        /// report run only for configs that are not snapshots.
        /// </summary>
        public static string Validate(RepConfig cfg)
        {

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            foreach (RepDocument repDoc in cfg.DocumentsListActive())
            {
                // Rebuilt for each active document, so the same Id used in two different documents
                // is not reported.
                System.Collections.Hashtable foundTables = new System.Collections.Hashtable();

                foreach(RepTableExportStructure tabl in repDoc.ExportTables)
                {
                    // The Hashtable indexer yields null for an absent key, so each repeat after
                    // the first is reported: three structures sharing one Id give two messages.
                    if (foundTables[tabl.Id] != null)
                    {
                        sb.AppendFormat("Дублируется ID={0} для {1}\r\n", tabl.Id, tabl);
                    }
                    foundTables[tabl.Id] = true;
                }

                // Runs after all Ids of the document are collected, so a parent listed after its
                // child still counts as found; Guid.Empty means the structure has no parent.
                foreach (RepTableExportStructure tabl in repDoc.ExportTables)
                {
                    if (tabl.ParentId != System.Guid.Empty && foundTables[tabl.ParentId] == null)
                    {
                        sb.AppendFormat("Не найден родитель для {0}\r\n", tabl);
                    }
                }
                
            }

            {
                // Walks DocumentsList rather than the active-only list, so inactive documents are
                // checked here too; each table is added once however many transforms or structures
                // hit it.
                List<RepTable> FoundTableInvalidVersion = new List<RepTable>();

                foreach (RepDocument repDoc in cfg.DocumentsList)
                {
                    foreach (RepTableExportStructure rets in repDoc.ExportTablesAll())
                    {
                        // The table is looked up by local name in the structure's own parent;
                        // structures whose table is not found are skipped without a message.
                        RepTable rtb = rets.Parent.RepTableByName(rets.TableNameLocal);
                        if (rtb == null)
                            continue;
                        foreach (RepTableTransform rtt in rtb.TableTransform)
                        {
                            if (!cfg.CompatibilityReplVersions.Contains(rtt.ReplVersion))
                            {
                                if (!FoundTableInvalidVersion.Contains(rtb))
                                    FoundTableInvalidVersion.Add(rtb);
                            }
                        }
                    }
                }
                // The list is built for snapshot configs as well but reported only for the others.
                if (!cfg.IsSnapshot)
                {
                    if (FoundTableInvalidVersion.Count > 0)
                    {
                        sb.AppendFormat("В этих таблицах в списке совместимых версий указана версия репликации, которой нет в списке конфигурации:\r\n");
                        foreach (RepTable rtw in FoundTableInvalidVersion)
                        {
                            sb.AppendFormat("{0}\r\n", rtw.Name);
                        }
                    }
                }
            }
            
            if (!cfg.IsSnapshot)
            {
                // Mismatches are gathered apart so the header is written only when at least one
                // document fails.
                System.Text.StringBuilder sbObj = new System.Text.StringBuilder();
                foreach (RepDocument repDoc in cfg.DocumentsList)
                {
                    // Allowed pairs: DICTIONARY_FOR_ALL needs DCT, DICTIONARY needs Undefined, and
                    // an Undefined trigger takes Undefined or REST; other trigger types are not
                    // checked. For example, a DICTIONARY document with model REST is listed.
                    if ( (repDoc.TriggerType == ETriggerType.DICTIONARY_FOR_ALL && repDoc.ReplicationModel != EForReplicationModel.DCT) ||
                         (repDoc.TriggerType == ETriggerType.DICTIONARY && repDoc.ReplicationModel != EForReplicationModel.Undefined) ||
                         (repDoc.TriggerType == ETriggerType.Undefined && repDoc.ReplicationModel != EForReplicationModel.Undefined && repDoc.ReplicationModel != EForReplicationModel.REST))
                        sbObj.AppendFormat("{0} {1} {2}\r\n", repDoc.TableName, repDoc.TriggerType, repDoc.ReplicationModel);
                }
                if (sbObj.Length > 0)
                {
                    sb.AppendFormat("В \"{0}\" для этих объектов заданы несовместимые тип триггера и модель репликации:\r\n", cfg.Name);
                    sb.Append(sbObj.ToString());
                }
            }
            
            {
                bool FoundCRCexchange = false;
                // iCntS is the 1-based position of the current import entry and iCrcS the latest
                // position holding CRC_EXCHANGE. For the list A, CRC_EXCHANGE, B the end values
                // are 2 and 3, so the not-last message is added; if the name occurs twice, only
                // its last occurrence counts.
                int iCntS = 0;
                int iCrcS = 0;
                System.Collections.Generic.Dictionary<string, bool> presentTables = new System.Collections.Generic.Dictionary<string, bool>();
                foreach (RepConfigTableImport rt in cfg.ImportTables)
                {
                    iCntS++;
                    if (rt.TableName == "CRC_EXCHANGE")
                    {
                        FoundCRCexchange = true;
                        iCrcS = iCntS;
                    }
                    // A name listed n times gives n-1 messages; the dictionary keeps only the
                    // first.
                    if (presentTables.ContainsKey(rt.TableName))
                    {
                        sb.AppendFormat("Таблица {0} уже добавлена\r\n", rt.TableName);                        
                    }
                    if (!presentTables.ContainsKey(rt.TableName))
                    {
                        presentTables.Add(rt.TableName, true);
                    }
                }
                if (FoundCRCexchange)
                {
                    if (iCrcS != iCntS)
                    sb.AppendFormat("Таблица CRC_EXCHANGE не последняя в списке импорта в конфигурации {0}. Должна быть последняя.\r\n", cfg.Name);
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Writes to Trace even when there are no errors, adding a line that says so under the
        /// header.
        /// </summary>
        public static void ValidateMsg(RepConfig cfg)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.AppendLine("-------------------------------------------------------------------");
            sb.AppendFormat("Проверка конфигурации: {0}\r\n", cfg.Name);
            sb.AppendLine("-------------------------------------------------------------------");

            string err = RepTableValidate.Validate(cfg);
            if (string.IsNullOrEmpty(err))
            {
                sb.AppendLine("Ошибок нет");
            }
            else
            {
                sb.Append(err);
            }

            Trace.WriteLine(sb);
        }

        /// <summary>
        /// Returns null, not an empty string, when nothing is found; otherwise all messages follow
        /// one heading with the table name.
        /// </summary>
        public static string Validate(RepTable repTable)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // These two lookups are reused by the key, import type and batch checks below.
            RepTableField fldLocal = repTable.GetRepTableField(repTable.PrimaryKeyLocal);
            RepTableField fldGlobal = repTable.GetRepTableField(repTable.PrimaryKeyGlobal);

            if (fldLocal == null)
            {
                sb.AppendFormat("* Не найден локальный ключ репликации {0}\n\n", repTable.PrimaryKeyLocal);
            }

            // A missing global key field is reported only when a name is set; an empty name means
            // the table has no global key.
            if (fldGlobal == null && !string.IsNullOrEmpty(repTable.PrimaryKeyGlobal))
            {
                sb.AppendFormat("* Не найден глобальный ключ репликации {0}\n\n", repTable.PrimaryKeyGlobal);
            }

            // Without a global key field, UpdateInsert and DeleteUpdateInsert need
            // ScriptImportUpdateExpr instead; batch import, checked next, demands the field even
            // when that expression is set.
            if ((fldGlobal == null) && (repTable.TableImportType == ETableImportType.UpdateInsert || repTable.TableImportType == ETableImportType.DeleteUpdateInsert))
            {
                if(string.IsNullOrEmpty(repTable.ScriptImportUpdateExpr) )
                    sb.AppendFormat("* Не найден глобальный ключ репликации {0} или не указан ScriptImportUpdateExpr\n\n", repTable.PrimaryKeyGlobal);
            }

            if (repTable.ImportRowsByBatch)
            {
                if ((repTable.TableImportType == ETableImportType.UpdateInsert) || repTable.TableImportType == ETableImportType.DeleteUpdateInsert)
                {
                    if ((fldGlobal == null))
                    {
                        sb.AppendFormat("* Для импорта пакетом, если задан способ импорта UpdateInsert/DeleteUpdateInsert, то должен быть указан и глобальный ключ.\n\n");
                    }
                }
            }
            
            int cntImport = 0;
            int cntExport = 0;

            foreach (RepTableField fld in repTable.TableFields)
            {
                if (fld.Import)
                    cntImport++;

                if (fld.Export)
                    cntExport++;

                // The type test applies only to fields taking part in export or import, and one
                // message is added per such field.
                string tp = ReplicationLib.UtilsEx.Key(fld.Type);

                if (fld.Export || fld.Import)
                {
                    if (tp == "TEXT" || tp == "NTEXT" || tp == "IMAGE")
                    {
                        sb.AppendLine("* В репликацию экспорта/импорта запрещено включать поля TEXT/NTEXT/IMAGE\n\n");
                    }
                }
                
                // The local PK must be exported; the global PK must be both exported and imported.
                if (!fld.Export && repTable.IsPrimaryKeyLocal(fld))
                    sb.AppendFormat("* В репликацию экспорта не включен локальный PK {0}\n\n", repTable.PrimaryKeyLocal);

                if (!fld.Export && repTable.IsPrimaryKeyGlobal(fld))
                    sb.AppendFormat("* В репликацию экспорта не включен глобальный PK {0}\n\n", repTable.PrimaryKeyGlobal);

                if (!fld.Import && repTable.IsPrimaryKeyGlobal(fld))
                    sb.AppendFormat("* В репликацию импорта не включен глобальный PK {0}\n\n", repTable.PrimaryKeyGlobal);

            }

            // Fires only when both counts are zero, so a table with only import or only export
            // fields passes.
            if (cntImport == 0 && cntExport == 0)
            {
                sb.AppendFormat("* Не указаны поля для выгрузки/загрузки\n\n");
            }

            // Each reference is checked step by step: remote key name, remote table in the same
            // parent, remote field, local field, then type match; the first missing piece stops
            // that reference's checks.
            foreach (RepTableRef repTableRef in repTable.TableRefs)
            {
                string ColumnRemote = repTableRef.KeyFieldRemote;
                if (string.IsNullOrEmpty(ColumnRemote))
                {
                    sb.AppendFormat("* Не определено поле KeyFieldRemote: {0}\n\n", repTableRef);
                }
                else
                {
                    // let's find the table that is referenced by identity

                    RepTable rtIdentityTblRemote = repTable.Parent.RepTableByName(repTableRef.TableNameRemote);
                    if (rtIdentityTblRemote == null)
                    {
                        sb.AppendFormat("* Не найдена таблица TableNameRemote: {0}\n\n", repTableRef.TableNameRemote);
                    }
                    else
                    {
                        RepTableField rtf = rtIdentityTblRemote.GetRepTableField(repTableRef.KeyFieldRemote);
                        if (rtf == null)
                        {
                            sb.AppendFormat("* Не найдено поле KeyFieldRemote: {0}\n\n", repTableRef.KeyFieldRemote);
                        }
                        else
                        {
                            RepTableField rt = repTable.GetRepTableField(repTableRef.KeyFieldLocal);
                            if (rt == null)
                            {
                                sb.AppendFormat("* Не найдено поле KeyFieldLocal: {0}\n\n", repTableRef.KeyFieldLocal);
                            }
                            else
                            {
                                string xxx = ReplicationLib.UtilsEx.Key(rt.Type);
                                string yyy = ReplicationLib.UtilsEx.Key(rtf.Type);

                                // Compares the values UtilsEx.Key returns for the local field's
                                // type and the remote identity field's type.
                                if (!RepTableField.TypeIsCompatibility(xxx, yyy))
                                {
                                    string err = string.Format(
                                          "В замене ссылок на столбцы Identity:\nне совпадают типы: KeyFieldLocal, {0} <> KeyFieldRemote, {1}"
                                        , xxx, yyy);
                                    sb.Append(err);
                                }
                                
                            }
                        }
                    }
                }
            }
            
            // The export structure, fake-UPDATE and optimisation checks run once per table,
            // independently of the table references.
            foreach (RepTableExportStructure rets in repTable.ExportTables)
            {
                if (string.IsNullOrEmpty(rets.TableNameParent))
                    sb.AppendFormat("* Не задана родительская таблица для: {0}\n\n", rets.ToString());

                if (string.IsNullOrEmpty(rets.TableNameLocal))
                    sb.AppendFormat("* Не задано имя таблицы для: {0}\n\n", rets.ToString());

                if (string.IsNullOrEmpty(rets.KeyFieldLocal))
                    sb.AppendFormat("* Не задано поле для связи для: {0}\n\n", rets.ToString());

                if (string.IsNullOrEmpty(rets.KeyFieldParent))
                    sb.AppendFormat("* Не задано поле родительской таблицы для связи для: {0}\n\n", rets.ToString());

            }

            // A root object table must name a column for the fake UPDATE, and export optimisation
            // is allowed only on root tables.
            if (repTable.IsRootObjectTable && string.IsNullOrEmpty(repTable.ColumnForFakeUpdate))
            {
                sb.AppendFormat("* Не задан столбец для фиктивного UPDATE-а для таблицы: {0}\n\n", repTable.TableName);
            }

            if (repTable.ExportOptimisation && !repTable.IsRootObjectTable)
            {
                sb.AppendFormat("* Оптимизация допускается только для корневой таблицы объекта (для таблицы: {0})\n\n", repTable.TableName);
            }

            if (sb.Length > 0)
            {
                return string.Format("Ошибки настройки таблицы {0}:\n\n{1}", repTable.Name, sb);
            }

            return null;
        }
    }
}
