/*
 * Holds the replication settings of one database table and turns them into T-SQL text. The
 * settings cover its keys, generation switches and user SQL fragments for the generated
 * procedures, along with its fields, references, export tree, transforms and dictionary update
 * rules. Settings are edited in a property grid through the attributes and KeyFieldConverter,
 * written to XML by Serialize and read back by Deserialize, which also builds the first-level
 * export list. The export tree is a flat list of RepTableExportStructure nodes linked by ParentId;
 * ExportTablesAll expands it across tables marked to inherit, and the script builders walk it
 * recursively to emit nested INSERTs into #TABLE$ROWS temp tables plus DELETE, UPDATE and
 * work-period blocks. Other tables are looked up through the owning RepConfiguration, so every
 * instance is built with one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.ComponentModel;
using System.Xml;
using ralraRex.MetaData.Core;
using System.Drawing.Design;
using ralraRex.MetaData.Client.Component;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using ReplicationLib.DictUpdateRules;
using ReplicationLib.Client;
using ralraRex.CommonEx;

namespace ReplicationLib
{
    /// <summary>
    /// One instance per replicated table: the Guid in id identifies it, while the script builders
    /// find related tables by TableName through the configuration's RepTableByName.
    /// </summary>
    public class RepTable : ICloneable, IComparable
    {
        /// <summary>
        /// A new Guid for every new instance; Deserialize overwrites it with the stored Id, and
        /// Clone keeps the source's value because MemberwiseClone copies it.
        /// </summary>
        private Guid id = Guid.NewGuid();
        private string name;
        private string tableName;
        private string description;

        /// <summary>
        /// Stored in XML under the node name ScriptImport; Deserialize sets UpdateInsert when that
        /// text is missing or not one of the three known names.
        /// </summary>
        private ETableImportType tableImportType;

        /// <summary>
        /// Backs GenImportProcGeneral but is stored under the XML name GenImportProc; like the
        /// other generation switches it starts as true.
        /// </summary>
        private bool genImportProc = true;

        private bool genImportProcSnapshot = true;
        private bool genExportProc = true;

        /// <summary>
        /// Starts as true, so a new table asks for a $MAP recoding table unless this is switched
        /// off.
        /// </summary>
        private bool createReplaceRefTable = true;

        private string scriptImportBeforeBody;
        private string scriptImportBeforeBodyGeneral;

        private string scriptImportBeforeBodySnapshot;
        private string scriptImportAfterBody;
        private string scriptImportAfterBodySnapshot;
        private string scriptImportAfterBodyGeneral;

        private string scriptImportUpdateExpr;
        private string scriptImportMappingExpr;

        private string scriptExportBeforeBody;
        private string scriptExportBeforeBodyGeneral;
        private string scriptExportAfterBodyGeneral;

        private string dateModifiedColumn;
        private string conditionForInsert;

        private DictUpdateRules.DictUpdateRules dictUpdateRules;

        private string primaryKeyLocal;
        private string primaryKeyGlobal;
        /// <summary>
        /// Written only by the PrimaryKeyRowGlobal getter; if neither key column qualifies there,
        /// the getter returns whatever this last held.
        /// </summary>
        private string primaryKeyRowGlobal;
        private bool exportOptimisation;
        private bool isDctRootTable;
        private bool logNewRowId;
        private bool isRootObjectTable;
        private string columnForFakeUpdate;
        // генерировать скрипт для создания временной таблицы для этой таблицы
        private bool generateImportTempTable = true;
        /// <summary>
        /// Order matters: ScriptCreateTempTable emits columns in this order, Serialize writes them
        /// in this order and LastField returns the final entry.
        /// </summary>
        private List<RepTableField> tableFields = new List<RepTableField>();
        private List<RepTableRef> tableRefs = new List<RepTableRef>();
        /// <summary>
        /// All own export-tree nodes of this table, linked by ParentId; a node with an empty
        /// ParentId hangs directly under this table.
        /// </summary>
        private List<RepTableExportStructure> exportTables = new List<RepTableExportStructure>();
        /// <summary>
        /// Filled only by Deserialize, with the nodes whose parent table name equals TableName; the
        /// setter can replace the whole list.
        /// </summary>
        private List<RepTableExportStructure> exportTablesFirstLevel = new List<RepTableExportStructure>();
        private string scriptImportRowBefore;
        private bool importRowsByBatch;
        private bool isSnapshotFullExport;
        private string scriptAfterLoadInTempTable;
        private string importOrderExpression;
        /// <summary>
        /// Not reassigned by Clone, so a clone shares this list object with its source through
        /// MemberwiseClone.
        /// </summary>
        private List<RepTableTransform> tableTransform = new List<RepTableTransform>();
        private string exportTableFilter;
        private string className;
        /// <summary>
        /// Set once in the constructor and never null; every RepTableByName lookup in the script
        /// builders goes through it.
        /// </summary>
        private RepConfiguration parent;

        #region Параметры	

        public RepTable(RepConfiguration parent)
        {
            // Fails at once, because a table without a configuration could not resolve any other
            // table for its scripts.
            if (parent == null)
            {
                throw new Exception("Не задан родитель RepConfiguration");
            }
            this.parent = parent;
        }

        /// <summary>
        /// Orders tables by their ToString text "TableName, Name", so tables with equal TableName
        /// are ordered by Name; a null or non-RepTable argument gets -1, placing this instance
        /// first.
        /// </summary>
        public int CompareTo(object obj)
        {
            RepTable table = obj as RepTable;
            if (table == null)
            {
                return -1;
            }
            return string.Compare(this.ToString(), table.ToString());

        }

        /// <summary>
        /// The copy gets its own field and reference lists holding the same element objects, and
        /// its own export list and rule set filled with per-element clones. Other reference
        /// members, such as tableTransform, exportTablesFirstLevel and parent, stay shared with the
        /// source through MemberwiseClone, and Id is unchanged.
        /// </summary>
        public object Clone()
        {
            RepTable table = (RepTable)this.MemberwiseClone();

            table.tableFields = new List<RepTableField>();
            foreach (RepTableField tableField in this.TableFields)
            {
                // Adding through the property works because TableFields returns the copy's new
                // list assigned just above.
                table.TableFields.Add(tableField);
            }
            table.tableRefs = new List<RepTableRef>();
            foreach (RepTableRef tableRef in this.TableRefs)
            {
                table.TableRefs.Add(tableRef);
            }
            // Assigned through the setter, which replaces the copy's exportTables field and leaves
            // the source's list untouched.
            table.ExportTables = new List<RepTableExportStructure>();
            RepTableExportStructure exportTable;
            foreach (RepTableExportStructure item in this.ExportTables)
            {
                exportTable = (RepTableExportStructure)item.Clone();
                table.ExportTables.Add(exportTable);
            }
            // A null rule set stays null; otherwise a new DictUpdateRules receives a clone of each
            // LinkedTable, so the copy's LinkedTables list is its own.
            if (this.DictUpdateRules == null)
            {
                table.DictUpdateRules = null;
            }
            else
            {
                table.DictUpdateRules = new DictUpdateRules.DictUpdateRules();

                foreach (LinkedTable item in this.DictUpdateRules.LinkedTables)
                {
                    table.DictUpdateRules.LinkedTables.Add(item.Clone());
                }
            }
            return table;
        }

        /// <summary>
        /// Read-only list reference; Deserialize appends to it and ScriptImportTableTransform reads
        /// it.
        /// </summary>
        [Browsable(false)]
        public List<RepTableTransform> TableTransform
        {
            get { return tableTransform; }
        }

        /// <summary>
        /// Поле для идентификации строки. Не может быть NULL
        /// </summary>
        [Browsable(false)]
        public string PrimaryKeyRowGlobal
        {
            // Picks a key column usable as a row identity across databases: one whose SQL type is
            // uniqueidentifier or whose Type text is VARCHAR in any letter case. The local key is
            // tested first and the global one second, so when both qualify the global name wins.
            // Example: local ID int and global GUID_ROW uniqueidentifier give GUID_ROW; local CODE
            // varchar with no global key gives CODE. If neither qualifies, the cached value is
            // returned unchanged, null on a fresh object.
            get
            {
                RepTableField localField = GetRepTableField(PrimaryKeyLocal);
                RepTableField globalField = GetRepTableField(PrimaryKeyGlobal);
                if (localField != null)
                {
                    if (localField.SqlType2() == ESqlType.UNIQUEIDENTIFIER || localField.Type.ToUpper() == "VARCHAR")
                    {
                        primaryKeyRowGlobal = localField.Name;
                    }
                }
                if (globalField != null)
                {
                    if (globalField.SqlType2() == ESqlType.UNIQUEIDENTIFIER || globalField.Type.ToUpper() == "VARCHAR")
                    {
                        primaryKeyRowGlobal = globalField.Name;
                    }
                }

                return primaryKeyRowGlobal;
            }
        }

        /// <summary>
        /// Settable so the whole list can be swapped; Clone relies on this to give the copy its own
        /// list.
        /// </summary>
        [Browsable(false)]
        public List<RepTableExportStructure> ExportTables
        {
            get { return exportTables; }
            set { exportTables = value; }
        }

        [Browsable(false)]
        public List<RepTableExportStructure> ExportTablesFirstLevel
        {
            get { return exportTablesFirstLevel; }
            set { exportTablesFirstLevel = value; }
        }

        /// <summary>
        /// Both names go through the same Key() helper before the comparison; ScriptCreateTempTable
        /// uses this to keep key columns that are neither imported nor exported.
        /// </summary>
        [Browsable(false)]
        public bool IsPrimaryKeyLocal(RepTableField field)
        {
            string key = field.Name.Key();
            string prim = primaryKeyLocal.Key();
            return key == prim;
        }

        [Browsable(false)]
        public bool IsPrimaryKeyGlobal(RepTableField field)
        {
            string key = field.Name.Key();
            string prim = primaryKeyGlobal.Key();
            return key == prim;
        }

        [Browsable(false)]
        public List<RepTableRef> TableRefs
        {
            get { return tableRefs; }
        }

        #endregion

        #region Методы

        /// <summary>
        /// Example: TableName DOC gives REPL_DOC_IMPORT for General and REPL_SNAPSHOT_DOC_IMPORT
        /// for Snapshot; any other replication type gives null.
        /// </summary>
        [Browsable(false)]
        public string ImportProcName(ralraRex.Replication.EReplicationType replicationType)
        {
            if (replicationType == ralraRex.Replication.EReplicationType.General)
            {
                return String.Format("REPL_{0}_IMPORT", TableName);
            }
            else if (replicationType == ralraRex.Replication.EReplicationType.Snapshot)
            {
                return String.Format("REPL_SNAPSHOT_{0}_IMPORT", TableName);
            }
            return null;
        }

        /// <summary>
        /// Same naming scheme as ImportProcName with an _IMPORT_LOADDATA ending, e.g.
        /// REPL_SNAPSHOT_DOC_IMPORT_LOADDATA; other types give null.
        /// </summary>
        [Browsable(false)]
        public string LoadDataProcName(ralraRex.Replication.EReplicationType replicationType)
        {
            if (replicationType == ralraRex.Replication.EReplicationType.General)
            {
                return String.Format("REPL_{0}_IMPORT_LOADDATA", TableName);
            }
            else if (replicationType == ralraRex.Replication.EReplicationType.Snapshot)
            {
                return String.Format("REPL_SNAPSHOT_{0}_IMPORT_LOADDATA", TableName);
            }
            return null;
        }

        /// <summary>
        /// Lenient lookup: a missing field gives null instead of an exception.
        /// </summary>
        public RepTableField GetRepTableField(string fieldName)
        {
            return GetRepTableField(fieldName, false);
        }

        /// <summary>
        /// Full preparation fills #TABLE$ROWS and object preparation fills #TABLE$ROWS_OBJECT. Any
        /// other type gives null, which String.Format prints as nothing, so a name like #DOC$ would
        /// result.
        /// </summary>
        public string TempTableRowsSuffix(EPrepareType prepareType)
        {
            if (prepareType == EPrepareType.PREPARE_FULL)
            {
                return "ROWS";
            }
            else if (prepareType == EPrepareType.PREPARE_OBJECT)
            {
                return "ROWS_OBJECT";
            }
            return null;
        }

        /// <summary>
        /// Full preparation uses the bare name REPL_DOC_PREPARE and object preparation
        /// REPL_DOC_PREPARE_OBJECT; the same suffix goes into the _INHERIT procedure name and the
        /// comments that point to it.
        /// </summary>
        public string ProcPrepareNameSuffix(EPrepareType prepareType)
        {
            if (prepareType == EPrepareType.PREPARE_FULL)
            {
                return String.Empty;
            }
            else if (prepareType == EPrepareType.PREPARE_OBJECT)
            {
                return "_OBJECT";
            }
            return null;
        }

        /// <summary>
        /// Linear, case-insensitive scan of tableFields that returns the first match; with
        /// nullException set, a miss throws naming table.field instead of returning null.
        /// </summary>
        public RepTableField GetRepTableField(string fieldName, bool nullException)
        {
            foreach (RepTableField itemField in tableFields)
            {
                if (String.Compare(fieldName, itemField.Name, true) == 0)
                {
                    return itemField;
                }
            }
            if (nullException)
            {
                throw new Exception(String.Format("Не найдено поле по коду {0}.{1}", tableName, fieldName));
            }
            return null;
        }

        /// <summary>
        /// Used by CompareTo and by the TempTable error message; a null tableName or name prints as
        /// empty text.
        /// </summary>
        public override string ToString()
        {
            return String.Format("{0}, {1}", tableName, name);
        }

        [Browsable(false)]
        public string TempTable
        {
            get
            {
                // Without a name the result would be the bare #REPL_, so the getter throws and
                // shows this table's ToString text.
                if (String.IsNullOrEmpty(tableName))
                {
                    throw new Exception(String.Format("Не здано имя таблицы: {0}", this));
                }
                // Example: tableName Doc_Line gives #REPL_DOC_LINE; ScriptCreateTempTable and the
                // object scripts all use this name.
                return String.Format("#REPL_{0}", tableName.ToUpper());
            }
        }

        [Browsable(false)]
        public RepConfiguration Parent
        {
            get { return parent; }
        }

        /// <summary>
        /// The setter is what Deserialize uses to restore the stored identity.
        /// </summary>
        [Browsable(false)]
        public Guid Id
        {
            get { return id; }
            set { id = value; }
        }



        [Browsable(false)]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        [Browsable(false)]
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Category("Импорт")]
        [DisplayName("Условие отбора записей для импорта")]
        [Description("")]
        public string ConditionForInsert
        {
            get { return conditionForInsert; }
            set { conditionForInsert = value; }
        }

        /// <summary>
        /// May be null; Clone, Serialize and Deserialize each handle a null rule set.
        /// </summary>
        [Editor(typeof(DictUpdateRulesEditor), typeof(UITypeEditor))]
        [Category("Импорт")]
        [DisplayName("Таблицы связанных справочников для проверки условий обновления в составе документов")]
        [Description("")]
        public DictUpdateRules.DictUpdateRules DictUpdateRules
        {
            get
            {
                return dictUpdateRules;
            }
            set
            {
                dictUpdateRules = value;
            }
        }

        [Category("Импорт")]
        [DisplayName("Способ импорта")]
        [Description("")]
        public ETableImportType TableImportType
        {
            get
            {
                return tableImportType;
            }
            set
            {
                tableImportType = value;
            }
        }

        [Category("Импорт")]
        [DisplayName("Имя класса для файлов")]
        [Description("Имя класса для импорта/экспорта файлов (IReplicationFileExchange)")]
        [Editor(typeof(ReplicationExchangeClassTypeEditor), typeof(UITypeEditor))]
        public string ClassName
        {
            get
            {
                return className;
            }
            set
            {
                className = value;
            }
        }

        #endregion

        #region Импорт - скрипты

        [Category("Импорт - скрипты")]
        [DisplayName("Скрипт начала процедуры штатной")]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("Скрипт будет вставлен в начале хранимой процедуры для импорта штатной репликации")]
        public string ScriptImportBeforeBodyGeneral
        {
            get
            {
                return scriptImportBeforeBodyGeneral;
            }
            set
            {
                scriptImportBeforeBodyGeneral = value;
            }
        }

        [Category("Импорт - скрипты")]
        [DisplayName("Скрипт начала процедуры стартовой")]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("Скрипт будет вставлен в начале хранимой процедуры для импорта стартовой репликации")]
        public string ScriptImportBeforeBodySnapshot
        {
            get
            {
                return scriptImportBeforeBodySnapshot;
            }
            set
            {
                scriptImportBeforeBodySnapshot = value;
            }
        }

        [Category("Импорт - скрипты")]
        [DisplayName("Скрипт начала процедуры общий")]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("Скрипт будет вставлен в начале хранимой процедуры для импорта")]
        public string ScriptImportBeforeBody
        {
            get
            {
                return scriptImportBeforeBody;
            }
            set
            {
                scriptImportBeforeBody = value;
            }
        }

        [Category(" Ключи")]
        [DisplayName("Условие для идентификации записи при импорте вместо глобального ключа")]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("Если задан глобальный ключ и это условие, глобальный ключ игнорируется. Пример: T.ID_ATTRIBUTE = @ID_ATTRIBUTE AND T.ID_OBJECT = @ID_OBJECT")]
        public string ScriptImportUpdateExpr
        {
            get
            {
                return scriptImportUpdateExpr;
            }
            set
            {
                scriptImportUpdateExpr = value;
            }
        }

        [Category("Импорт")]
        [DisplayName("Условие для маппинга")]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("Условие для вставки в таблицу маппинга")]
        public string ScriptImportMappingExpr
        {
            get
            {
                return scriptImportMappingExpr;
            }
            set
            {
                scriptImportMappingExpr = value;
            }
        }

        [Category("Импорт - скрипты")]
        [DisplayName("Скрипт конца процедуры общий")]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("Скрипт будет вставлен в конце хранимой процедуры для импорта")]
        public string ScriptImportAfterBody
        {
            get
            {
                return scriptImportAfterBody;
            }
            set
            {
                scriptImportAfterBody = value;
            }
        }

        [Category("Импорт - скрипты")]
        [DisplayName("Скрипт конца процедуры стартовой")]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("Скрипт будет вставлен в конце стартовой хранимой процедуры для импорта")]
        public string ScriptImportAfterBodySnapshot
        {
            get
            {
                return scriptImportAfterBodySnapshot;
            }
            set
            {
                scriptImportAfterBodySnapshot = value;
            }
        }

        [Category("Импорт - скрипты")]
        [DisplayName("Скрипт конца процедуры штатной")]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("Скрипт будет вставлен в конце штатной хранимой процедуры для импорта")]
        public string ScriptImportAfterBodyGeneral
        {
            get
            {
                return scriptImportAfterBodyGeneral;
            }
            set
            {
                scriptImportAfterBodyGeneral = value;
            }
        }
        [Category("Импорт")]
        [DisplayName("Столбец 'дата модификации' для условия обновления")]
        [Description("При импорте данные будут обновляться только для записи с более старой датой из этого столбца")]
        public string DateModifiedColumn
        {
            get
            {
                return dateModifiedColumn;
            }
            set
            {
                dateModifiedColumn = value;
            }
        }

        [Category("Импорт")]
        [DisplayName("Импортировать записи пакетом (курсор не используется)")]
        [Description("Реализовано только для способа импорта Insert. Импорт пакетом выполняется быстрее, чем при использовании курсора")]
        public bool ImportRowsByBatch
        {
            get { return importRowsByBatch; }
            set { importRowsByBatch = value; }
        }

        [Category("Импорт - заполнение временной таблицы для штатной репликации")]
        [DisplayName("Скрипт после заполнения временной таблицы")]
        [Description("Скрипт после заполнения временной таблицы")]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        public string ScriptAfterLoadInTempTable
        {
            get { return scriptAfterLoadInTempTable; }
            set { scriptAfterLoadInTempTable = value; }
        }
        
        #endregion

        #region Экспорт - скрипты

        [Category("Экспорт")]
        [DisplayName("Скрипт начала процедуры общий")]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("Скрипт будет вставлен в начале хранимой процедуры для экспорта")]
        public string ScriptExportBeforeBody
        {
            get
            {
                return scriptExportBeforeBody;
            }
            set
            {
                scriptExportBeforeBody = value;
            }
        }

        [Category("Экспорт")]
        [DisplayName("Скрипт начала процедуры штатной")]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("Скрипт будет вставлен в начале хранимой процедуры для экспорта в штатной репликации")]
        public string ScriptExportBeforeBodyGeneral
        {
            get
            {
                return scriptExportBeforeBodyGeneral;
            }
            set
            {
                scriptExportBeforeBodyGeneral = value;
            }
        }


        [Category("Экспорт")]
        [DisplayName("Скрипт конца процедуры штатной")]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("Скрипт будет вставлен в конце хранимой процедуры для экспорта в штатной репликации")]
        public string ScriptExportAfterBodyGeneral
        {
            get
            {
                return scriptExportAfterBodyGeneral;
            }
            set
            {
                scriptExportAfterBodyGeneral = value;
            }
        }

        [Category("Экспорт")]
        [DisplayName("При экспорте снимка выгружать все записи")]
        [Description("При экспорте снимка (первовыгрузка) выгружать все записи этой таблицы")]
        public bool IsSnapshotFullExport
        {
            get
            {
                return isSnapshotFullExport;
            }
            set
            {
                isSnapshotFullExport = value;
            }
        }

        [Category("Экспорт")]
        [DisplayName("Доп.фильтр при штатном экспорте данных таблицы")]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("Доп.фильтр при штатном экспорте данных таблицы (в процедуре REPL_*_EXPORT)")]
        public string ExportTableFilter
        {
            get
            {
                return exportTableFilter;
            }
            set
            {
                exportTableFilter = value;
            }
        }



        #endregion

        #region Параметры

        /// <summary>
        /// Shares its backing field with TableAlias, so setting either property changes both.
        /// </summary>
        [Category(" Параметры")]
        [DisplayName("Имя таблицы")]
        [Editor(typeof(TableEditor), typeof(UITypeEditor))]
        [Description("Для этой таблицы будет создан тригер на INSERT/UPDATE/DELETE")]
        public string TableName
        {
            get
            {
                return tableName;
            }
            set
            {
                tableName = value;
            }
        }

        [Category(" Класс объекта")]
        [DisplayName("Является корневой таблицей  справочника")]
        [Description("Для добавления при импорте в REPL_IMPORT_NEW_DCT_ELEMENT кодов новых записей")]
        public bool IsDctRootTable
        {
            get
            {
                return isDctRootTable;
            }
            set
            {
                isDctRootTable = value;
            }
        }

        /// <summary>
        /// This flag drives several generator choices: the global key becomes
        /// PrimaryKeyForTableROWS, the branch is kept under checkNestedObject, and a DATE_MODIFIED
        /// column is added when its document checks export modification.
        /// </summary>
        [Category(" Класс объекта")]
        [DisplayName("Является корневой таблицей объекта")]
        [Description("Используется для триггера отслеживания прав редактирования объекта")]
        public bool IsRootObjectTable
        {
            get
            {
                return isRootObjectTable;
            }
            set
            {
                isRootObjectTable = value;
            }
        }

        /// <summary>
        /// The drop-down comes from KeyFieldConverter, which lists this table's field names.
        /// </summary>
        [Category(" Параметры")]
        [DisplayName("Столбец для фиктивного UPDATE")]
        [Description("Столбец для фиктивного UPDATE-а. Имеет смысл для корневой таблицы объекта. Используется в триггере для фиктивного UPDATE-а корневой таблицы объекта")]
        [TypeConverter(typeof(KeyFieldConverter))]
        public string ColumnForFakeUpdate
        {
            get
            {
                return columnForFakeUpdate;
            }
            set
            {
                columnForFakeUpdate = value;
            }
        }

        [Category(" Параметры")]
        [DisplayName("Генерировать скрипт временной таблицы для импорта")]
        [Description("Генерировать скрипт временной таблицы для импорта в файл ReplicationPreImportScript")]
        public bool GenerateImportTempTable
        {
            get
            {
                return generateImportTempTable;
            }
            set
            {
                generateImportTempTable = value;
            }
        }

        [Category("Импорт")]
        [DisplayName("Логировать при импорте новые записи")]
        [Description("Для добавления при импорте в REPL_IMPORT_NEW_DCT_ELEMENT кодов новых записей")]
        public bool LogNewRowId
        {
            get
            {
                return logNewRowId;
            }
            set
            {
                logNewRowId = value;
            }
        }

        [Category("Импорт - скрипты")]
        [DisplayName("Скрипт перед изменением/вставкой данных строки")]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("Скрипт перед изменением/вставкой данных строки. Срабатывает для каждой строки импортируемых данных.")]
        public string ScriptImportRowBefore
        {
            get
            {
                return scriptImportRowBefore;
            }
            set
            {
                scriptImportRowBefore = value;
            }
        }
        [Category("Импорт - скрипты")]
        [DisplayName("Выражение для сортировки записей при импорте")]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("Выражение задает порядок импорта. Задается без ORDER BY")]
        public string ImportOrderExpression
        {
            get
            {
                return importOrderExpression;
            }
            set
            {
                importOrderExpression = value;
            }
        }

        /// <summary>
        /// Has no storage of its own and reads and writes tableName; Deserialize reads TableAlias
        /// after TableName, so the stored TableAlias text is the one kept.
        /// </summary>
        [Browsable(false)]
        public string TableAlias
        {
            get
            {
                return tableName;
            }
            set
            {
                tableName = value;
            }
        }

        /// <summary>
        /// Used as the top-level column in GenerateWhereSection and in the root UPDATE of
        /// GenerateObjectCheckWorkPeriodScript, and chosen by PrimaryKeyForTableROWS for root
        /// object tables.
        /// </summary>
        [Category(" Ключи")]
        [DisplayName("Глобальный ключ")]
        [Description("По этому полю происходит синхронизация распределенных БД. Должен содержать guid")]
        [TypeConverter(typeof(KeyFieldConverter))]
        public string PrimaryKeyGlobal
        {
            get
            {
                return primaryKeyGlobal;
            }
            set
            {
                primaryKeyGlobal = value;
            }
        }


        /// <summary>
        /// PrimaryKeyField throws when no field carries this name; ScriptCreateTempTable always
        /// keeps this column.
        /// </summary>
        [Category(" Ключи")]
        [DisplayName("Локальный ключ")]
        [Description("Локальный ключ таблицы, используется в механизме репликации, может быть любого типа")]
        [TypeConverter(typeof(KeyFieldConverter))]
        public string PrimaryKeyLocal
        {
            get
            {
                return primaryKeyLocal;
            }
            set
            {
                primaryKeyLocal = value;
            }
        }

        /// <summary>
        /// When set, PREPARE writes only a pointer comment for this table's dependent nodes, and
        /// ScriptCreatePrepareInheritProc builds the procedure that expands them.
        /// </summary>
        [Category(" Параметры")]
        [DisplayName("Оптимизировать экспорт")]
        [Description("При экспорте проходить по дереву экспорта объекта с этой корневой таблицей только один раз в процедуре _EXPORT_INHERIT")]
        public bool ExportOptimisation
        {
            get
            {
                return exportOptimisation;
            }
            set
            {
                exportOptimisation = value;
            }
        }

        [Category(" Параметры")]
        [DisplayName("Генерировать процедуру экспорта")]
        [Description("")]
        public bool GenExportProc
        {
            get
            {
                return genExportProc;
            }
            set
            {
                genExportProc = value;
            }
        }

        [Category(" Параметры")]
        [DisplayName("Генерировать процедуру импорта для штатной")]
        [Description("")]
        public bool GenImportProcGeneral
        {
            get
            {
                return genImportProc;
            }
            set
            {
                genImportProc = value;
            }
        }

        [Category(" Параметры")]
        [DisplayName("Генерировать процедуру импорта для снимка")]
        [Description("")]
        public bool GenImportProcSnapshot
        {
            get
            {
                return genImportProcSnapshot;
            }
            set
            {
                genImportProcSnapshot = value;
            }
        }

        [Category(" Параметры")]
        [DisplayName("Создавать перекодировочную таблицу $MAP для импорта")]
        [Description("Перекодировочная таблица используется для замены удаленных IDENTITY на локальные по этой таблице при импорте внешних ключей в других таблицах")]
        public bool CreateReplaceRefTable
        {
            get
            {
                return createReplaceRefTable;
            }
            set
            {
                createReplaceRefTable = value;
            }
        }

        /// <summary>
        /// Returns the live list, so items added to the result go straight into this table; Clone
        /// fills its copy this way.
        /// </summary>
        [Browsable(false)]
        public List<RepTableField> TableFields
        {
            get { return tableFields; }
        }

        /// <summary>
        /// Chooses the column stored in the #TABLE$ROWS temp tables: a root object table with a
        /// global key uses that global key, every other table uses its local key. Example: root
        /// object DOC with global GUID_DOC gives GUID_DOC, a member table LINE gives its local key.
        /// Parent and child INSERTs join the rows tables on this column, so both sides follow the
        /// same rule.
        /// </summary>
        [Browsable(false)]
        public string PrimaryKeyForTableROWS
        {
            get
            {
                if (isRootObjectTable && PrimaryKeyGlobal != null)
                {
                    return PrimaryKeyGlobal;
                }
                return PrimaryKeyLocal;
            }
        }

        /// <summary>
        /// Null when the chosen column is not among TableFields, since the lookup is the lenient
        /// one.
        /// </summary>
        [Browsable(false)]
        public RepTableField PrimaryKeyForTableROWS_Field
        {
            get
            {
                return GetRepTableField(PrimaryKeyForTableROWS, false);
            }
        }


        #endregion

        /// <summary>
        /// Writes each scalar setting as a child node of root, then five container nodes: Fields,
        /// References, ExportTables, TableTransform and DictUpdateRules, each holding one element
        /// per item. The DictUpdateRules container is written even when the rule set is null, and
        /// then stays empty. Deserialize reads the same node names, some of which differ from the
        /// property names.
        /// </summary>
        public void Serialize(XmlNode root)
        {
            Utils.AddNode(root, "Id", Id);
            Utils.AddNode(root, "Name", Name);
            Utils.AddNode(root, "TableName", TableName);
            // TableName and TableAlias read the same field, so both nodes hold the same text.
            Utils.AddNode(root, "TableAlias", TableAlias);
            Utils.AddNode(root, "Description", Description);
            Utils.AddNode(root, "PrimaryKeyLocal", PrimaryKeyLocal);
            Utils.AddNode(root, "PrimaryKeyGlobal", PrimaryKeyGlobal);
            Utils.AddNode(root, "ExportOptimisation", ExportOptimisation);
            Utils.AddNode(root, "GenExportProc", GenExportProc);
            Utils.AddNode(root, "GenImportProc", GenImportProcGeneral);
            Utils.AddNode(root, "GenImportProcSnapshot", GenImportProcSnapshot);
            // The enum is written by name; Deserialize recognises only Insert, UpdateInsert and
            // DeleteUpdateInsert.
            Utils.AddNode(root, "ScriptImport", TableImportType.ToString());
            Utils.AddNode(root, "ScriptImportBeforeBody", ScriptImportBeforeBody);
            Utils.AddNode(root, "ScriptImportBeforeBodyGeneral", ScriptImportBeforeBodyGeneral);
            Utils.AddNode(root, "ScriptImportBeforeBodySnapshot", ScriptImportBeforeBodySnapshot);
            Utils.AddNode(root, "ScriptImportAfterBody", ScriptImportAfterBody);
            Utils.AddNode(root, "ScriptImportAfterBodySnapshot", ScriptImportAfterBodySnapshot);
            Utils.AddNode(root, "ScriptImportAfterBodyGeneral", ScriptImportAfterBodyGeneral);
            Utils.AddNode(root, "ScriptImportUpdateExpr", ScriptImportUpdateExpr);
            Utils.AddNode(root, "ScriptImportMappingExpr", ScriptImportMappingExpr);
            Utils.AddNode(root, "ScriptExportBeforeBody", ScriptExportBeforeBody);
            Utils.AddNode(root, "ScriptExportBeforeBodyGeneral", ScriptExportBeforeBodyGeneral);
            Utils.AddNode(root, "ScriptExportAfterBodyGeneral", ScriptExportAfterBodyGeneral);
            Utils.AddNode(root, "CreateReplaceRefTable", CreateReplaceRefTable);
            Utils.AddNode(root, "DateModifiedColumn", DateModifiedColumn);
            Utils.AddNode(root, "ConditionForInsert", ConditionForInsert);
            Utils.AddNode(root, "IsDctRootTable", IsDctRootTable);
            Utils.AddNode(root, "LogNewRowId", LogNewRowId);
            Utils.AddNode(root, "IsRootObjectTable", IsRootObjectTable);
            Utils.AddNode(root, "ColumnForFakeUpdate", ColumnForFakeUpdate);
            Utils.AddNode(root, "ScriptImportRowBefore", ScriptImportRowBefore);
            Utils.AddNode(root, "ImportRowsByBatch", ImportRowsByBatch);
            Utils.AddNode(root, "IsSnapshotFullExport", IsSnapshotFullExport);
            Utils.AddNode(root, "ScriptAfterLoadInTempTable", ScriptAfterLoadInTempTable);
            Utils.AddNode(root, "GenerateImportTempTable", GenerateImportTempTable);
            Utils.AddNode(root, "ImportOrderExpression", ImportOrderExpression);            
            Utils.AddNode(root, "ExportTableFilter", ExportTableFilter);
            Utils.AddNode(root, "ClassName", ClassName);

            // AddNode with a null value serves here as a container; each item then writes its own
            // content into the element created for it.
            XmlNode fieldsNode = Utils.AddNode(root, "Fields", null);
            XmlNode fieldNode;
            foreach (RepTableField field in tableFields)
            {
                fieldNode = Utils.AddNode(fieldsNode, "Field", null);
                field.Serialize(fieldNode);
            }
            fieldsNode = Utils.AddNode(root, "References", null);
            XmlNode tableRefNode;
            foreach (RepTableRef tableRef in tableRefs)
            {
                tableRefNode = Utils.AddNode(fieldsNode, "TableRef", null);
                tableRef.Serialize(tableRefNode);
            }
            fieldsNode = Utils.AddNode(root, "ExportTables", null);
            XmlNode tableExportNode;
            foreach (RepTableExportStructure exportTable in ExportTables)
            {
                tableExportNode = Utils.AddNode(fieldsNode, "Table", null);
                exportTable.Serialize(tableExportNode);
            }
            fieldsNode = Utils.AddNode(root, "TableTransform", null);
            XmlNode tableTransformNode;
            foreach (RepTableTransform tableTransform in tableTransform)
            {
                tableTransformNode = Utils.AddNode(fieldsNode, "Transform", null);
                tableTransform.Serialize(tableTransformNode);
            }
            fieldsNode = Utils.AddNode(root, "DictUpdateRules", null);
            XmlNode ruleNode;
            if (this.DictUpdateRules != null)
            {
                foreach (ReplicationLib.DictUpdateRules.LinkedTable item in dictUpdateRules.LinkedTables)
                {
                    ruleNode = Utils.AddNode(fieldsNode, "LinkedTable", null);
                    item.Serialize(ruleNode);
                }
            }
        }

        /// <summary>
        /// Reads the settings back under the node names Serialize writes, then rebuilds the child
        /// collections. Child items are appended to the current lists, which are not cleared first,
        /// so reading into a table that already holds items adds to them.
        /// </summary>
        public void Deserialize(XmlNode root)
        {
            // GetGuid is an extension on XmlNode; the stored Id replaces the Guid the constructor
            // created.
            Id = root.GetGuid("Id");
            Name = Utils.GetString(root, "Name");
            TableName = Utils.GetString(root, "TableName");
            // Overwrites the TableName just read, because both properties store into tableName.
            TableAlias = Utils.GetString(root, "TableAlias");
            Description = Utils.GetString(root, "Description");
            PrimaryKeyLocal = Utils.GetString(root, "PrimaryKeyLocal");
            PrimaryKeyGlobal = Utils.GetString(root, "PrimaryKeyGlobal");
            ExportOptimisation = Utils.GetBool(root, "ExportOptimisation");
            GenExportProc = Utils.GetBool(root, "GenExportProc");
            GenImportProcGeneral = Utils.GetBool(root, "GenImportProc");
            GenImportProcSnapshot = Utils.GetBool(root, "GenImportProcSnapshot");
            ScriptImportBeforeBody = Utils.GetString(root, "ScriptImportBeforeBody");
            ScriptImportBeforeBodyGeneral = Utils.GetString(root, "ScriptImportBeforeBodyGeneral");
            ScriptImportBeforeBodySnapshot = Utils.GetString(root, "ScriptImportBeforeBodySnapshot");
            ScriptImportAfterBody = Utils.GetString(root, "ScriptImportAfterBody");
            ScriptImportAfterBodySnapshot = Utils.GetString(root, "ScriptImportAfterBodySnapshot");
            ScriptImportAfterBodyGeneral = Utils.GetString(root, "ScriptImportAfterBodyGeneral");
            ScriptImportUpdateExpr = Utils.GetString(root, "ScriptImportUpdateExpr");
            ScriptImportMappingExpr = Utils.GetString(root, "ScriptImportMappingExpr");
            ScriptExportBeforeBody = Utils.GetString(root, "ScriptExportBeforeBody");
            ScriptExportBeforeBodyGeneral = Utils.GetString(root, "ScriptExportBeforeBodyGeneral");
            ScriptExportAfterBodyGeneral = Utils.GetString(root, "ScriptExportAfterBodyGeneral");
            CreateReplaceRefTable = Utils.GetBool(root, "CreateReplaceRefTable");
            DateModifiedColumn = Utils.GetString(root, "DateModifiedColumn");
            ConditionForInsert = Utils.GetString(root, "ConditionForInsert");
            IsDctRootTable = Utils.GetBool(root, "IsDctRootTable");
            LogNewRowId = Utils.GetBool(root, "LogNewRowId");
            IsRootObjectTable = Utils.GetBool(root, "IsRootObjectTable");
            ColumnForFakeUpdate = Utils.GetString(root, "ColumnForFakeUpdate");
            ScriptImportRowBefore = Utils.GetString(root, "ScriptImportRowBefore");
            ImportRowsByBatch = Utils.GetBool(root, "ImportRowsByBatch");
            IsSnapshotFullExport = Utils.GetBool(root, "IsSnapshotFullExport");
            ScriptAfterLoadInTempTable = Utils.GetString(root, "ScriptAfterLoadInTempTable");
            GenerateImportTempTable = Utils.GetBool(root, "GenerateImportTempTable");
            ImportOrderExpression = Utils.GetString(root, "ImportOrderExpression");            
            ExportTableFilter = Utils.GetString(root, "ExportTableFilter");
            ClassName = Utils.GetString(root, "ClassName");

            string impType = Utils.GetString(root, "ScriptImport");
            // Default for missing or unknown text; each check below replaces it only on an exact,
            // case-sensitive match of the enum name.
            this.TableImportType = ETableImportType.UpdateInsert;
            if (impType == "Insert")
            {
                TableImportType = ETableImportType.Insert;
            }
            if (impType == "UpdateInsert")
            {
                TableImportType = ETableImportType.UpdateInsert;
            }
            if (impType == "DeleteUpdateInsert")
            {
                TableImportType = ETableImportType.DeleteUpdateInsert;
            }


            XmlNodeList nodeList = root.SelectNodes("Fields/Field");
            RepTableField field;
            if (nodeList != null)
            {
                foreach (XmlNode child in nodeList)
                {

                    field = new RepTableField();
                    field.Deserialize(child);
                    tableFields.Add(field);
                }
            }

            nodeList = root.SelectNodes("References/TableRef");
            RepTableRef tableRef;
            if (nodeList != null)
            {
                foreach (XmlNode child in nodeList)
                {
                    // References and transforms get this table as their owner, while export nodes
                    // get the configuration, through which they later resolve tables by name.
                    tableRef = new RepTableRef(this);
                    tableRef.Deserialize(child);
                    tableRefs.Add(tableRef);
                }
            }
            nodeList = root.SelectNodes("ExportTables/Table");
            RepTableExportStructure exportTable;
            if (nodeList != null)
            {
                foreach (XmlNode child in nodeList)
                {
                    exportTable = new RepTableExportStructure(this.Parent);
                    exportTable.Deserialize(child);
                    ExportTables.Add(exportTable);
                    // A node counts as first-level when its parent table is this table; the
                    // Contains check keeps the same instance from being listed twice.
                    if (exportTable.TableNameParent == TableName &&
                        !ExportTablesFirstLevel.Contains(exportTable)
                        )
                    {
                        ExportTablesFirstLevel.Add(exportTable);
                    }

                }
            }

            nodeList = root.SelectNodes("TableTransform/Transform");
            RepTableTransform replTransform;
            if (nodeList != null)
            {
                foreach (XmlNode child in nodeList)
                {
                    replTransform = new RepTableTransform(this);
                    replTransform.Deserialize(child);
                    tableTransform.Add(replTransform);
                }
            }

            // Whenever the query yields a list, a new DictUpdateRules replaces the current one,
            // even if it ends up with no linked tables.
            nodeList = root.SelectNodes("DictUpdateRules/LinkedTable");
            LinkedTable ruleItem;
            if (nodeList != null)
            {
                this.DictUpdateRules = new DictUpdateRules.DictUpdateRules();

                foreach (XmlNode child in nodeList)
                {
                    ruleItem = new ReplicationLib.DictUpdateRules.LinkedTable();
                    ruleItem.Deserialize(child);
                    this.DictUpdateRules.LinkedTables.Add(ruleItem);
                }
            }

        }

        /// <summary>
        /// Strict counterpart of GetRepTableField for the local key: it never returns null and
        /// throws with table and key name when the field is absent.
        /// </summary>
        public RepTableField PrimaryKeyField()
        {
            RepTableField field = GetRepTableField(primaryKeyLocal);
            if (field != null)
            {
                return field;
            }
            throw new Exception(String.Format("Не найден главный ключ {0}.{1}", tableName, primaryKeyLocal));
        }

        /// <summary>
        /// Flattens the export tree depth-first into a new list: each own node is added, and a node
        /// marked InheritTableTree has the export nodes of the table it points at expanded beneath
        /// it. Own nodes appear as the same objects; inherited ones appear as clones.
        /// </summary>
        [Browsable(false)]
        public List<RepTableExportStructure> ExportTablesAll()
        {
            List<RepTableExportStructure> lst = new List<RepTableExportStructure>();
            foreach (RepTableExportStructure item in ExportTables)
            {
                ExportTablesRec(0, lst, item);
            }
            return lst;
        }

        private void ExportTablesRec(int level, List<RepTableExportStructure> listAll, RepTableExportStructure item)
        {
            // level is tested before it is incremented, so calls at levels 0 through 32 go on and
            // a call at level 33 stops. The stop writes the nodes gathered so far to Trace and
            // drops that branch without throwing.
            if (level++ > 32)
            {
                StringBuilder sb = new StringBuilder();
                foreach (RepTableExportStructure itemLevel in listAll)
                {
                    sb.AppendFormat("{0}\r\n", itemLevel);
                }

                Trace.WriteLine("Уровень вложенности таблиц экспорта для таблицы " + this.Name + " превышает 32:\r\n" + sb.ToString());
                return;
            }

            // The node is added before its inherited subtree, so in the flat list a node comes
            // before everything expanded beneath it.
            listAll.Add(item);
            if (item.InheritTableTree)
            {
                // Expanding loads the other table's whole ExportTables list from the configuration
                // and clones each node before changing its ParentId.
                RepTable repTableThis = Parent.RepTableByName(item.TableNameLocal, true);
                RepTableExportStructure exportTable;
                foreach (RepTableExportStructure item2 in repTableThis.ExportTables)
                {
                    exportTable = (RepTableExportStructure)item2.Clone();
                    // The other table's top-level nodes (empty ParentId) are re-parented under the
                    // inheriting node so that a ParentId search later sees them as its children;
                    // deeper nodes keep their own links.
                    if (exportTable.ParentId == Guid.Empty)
                    {
                        exportTable.ParentId = item.Id;
                    }

                    // The incremented level is passed on, so every inherited layer counts toward
                    // the limit.
                    ExportTablesRec(level, listAll, exportTable);
                }
            }

        }

        /// <summary>
        /// Returns the whole T-SQL text for REPL_&lt;table&gt;_PREPARE or _PREPARE_OBJECT: a
        /// create-if-missing stub, an ALTER with session and configuration parameters, the root-row
        /// INSERT, the dependent-node INSERTs and a duration log call. doc supplies the table
        /// number, an optional custom root script and the export tree, and checkNestedObject is
        /// passed down to prune branches that lead to no object table.
        /// </summary>
        [Browsable(false)]
        public string ScriptCreatePrepareProc(RepDocument doc, EPrepareType prepareType, bool checkNestedObject)
        {
            // doc is required: the table number, date column and export tree all come from it.
            if (doc == null)
            {
                throw new Exception(String.Format("Не задан родитель RepDocument для таблицы: {0}", TableName));
            }
            StringBuilder sbGlobal = new StringBuilder();

            // Creating an empty stub first and then issuing ALTER lets the same script run whether
            // or not the procedure exists; the GRANT runs only when the stub is created.
            sbGlobal.AppendFormat(@"
--><-- 10650_REPL_{0}_PREPARE{1} --><--
IF OBJECT_ID('DBO.[REPL_{0}_PREPARE{1}]') IS NULL BEGIN
    EXEC('CREATE PROCEDURE DBO.[REPL_{0}_PREPARE{1}] AS RETURN')
    GRANT EXEC ON DBO.[REPL_{0}_PREPARE{1}] TO [PUBLIC] 
END
GO
ALTER PROCEDURE DBO.[REPL_{0}_PREPARE{1}]
    @ID_REPLICATION_SESSION UNIQUEIDENTIFIER,
    @ID_REPLICATION_CONFIG UNIQUEIDENTIFIER,
	@FULL_EXPORT BIT = 1
AS
DECLARE @START_OPERATION DATETIME
DECLARE @CurrProc varchar(100)
SET @START_OPERATION = GETDATE()
SET @CurrProc = IsNULL(OBJECT_NAME(@@PROCID),'Запрос')

", TableName, ProcPrepareNameSuffix(prepareType));

            string dateModifiedColumn = null;
            string modifiedDateSelectRow = null;
            string joinOnTable = null;
            // Only full preparation with modification checking on the document adds a
            // DATE_MODIFIED column, filled from the document's date column by joining the real
            // table on the document's global key.
            if (prepareType == EPrepareType.PREPARE_FULL
                &&
                doc.CheckExportModification)
            {
                dateModifiedColumn = ", DATE_MODIFIED";
                modifiedDateSelectRow = String.Format(", DOC.{0}", doc.DateModifiedColumn);
                joinOnTable = String.Format(@"
        INNER JOIN {0} DOC ON RSI.ID_ROW_GLOBAL = DOC.{1}", TableName, doc.PrimaryKeyGlobal);
            }

            // Without a custom root script, the distinct ID_ROW_GLOBAL values for this document's
            // table number go from #REPLICATION_SESSION_ITEM into the rows table, skipping keys
            // already present. Example for DOC, full prepare: INSERT #DOC$ROWS (<rows key>) SELECT
            // DISTINCT RSI.ID_ROW_GLOBAL FROM #REPLICATION_SESSION_ITEM RSI WHERE RSI.ID_TABLE =
            // <TableNumber> AND NOT EXISTS(...).
            if (String.IsNullOrEmpty(doc.ScriptPrepareRootElement))
            {
                sbGlobal.AppendFormat(@"
INSERT #{0}${3} ({1}{4})
    SELECT DISTINCT RSI.ID_ROW_GLOBAL{5}
    FROM #REPLICATION_SESSION_ITEM RSI{6}
    WHERE RSI.ID_TABLE = {2}
        AND NOT EXISTS(SELECT * FROM #{0}${3} T WHERE T.{1} = RSI.ID_ROW_GLOBAL)
", TableName, PrimaryKeyForTableROWS, doc.TableNumber, TempTableRowsSuffix(prepareType), dateModifiedColumn, modifiedDateSelectRow, joinOnTable);
            }
            else
            {
                // The custom root script serves as a format string whose {0} receives the rows
                // suffix, so any literal braces in it must be doubled.
                sbGlobal.AppendFormat(doc.ScriptPrepareRootElement, TempTableRowsSuffix(prepareType));
                sbGlobal.AppendLine("");
            }

            // With export optimisation the dependent nodes are not expanded here at all; a pointer
            // comment is written and the _INHERIT procedure does that work.
            if (ExportOptimisation)
            {
                sbGlobal.AppendFormat("    -- зависимые узлы {0} выгружаются в REPL_{0}_PREPARE{1}_INHERIT\r\n", TableName, ProcPrepareNameSuffix(prepareType));
            }
            else
            {
                // Only the document's first-level nodes are handled in this loop;
                // ScriptCreatePrepareProcBody descends into the deeper ones.
                List<RepTableExportStructure> lst = doc.ExportTablesFirstLevel();
                if (lst.Count > 0)
                {
                    sbGlobal.AppendFormat("");
                    // @@ROWCOUNT here reads the root INSERT just emitted, or the last statement of
                    // a custom root script, so dependent nodes are skipped when no root rows were
                    // added.
                    sbGlobal.AppendFormat("\r\nIF @@ROWCOUNT > 0\r\nBEGIN\r\n", TableName, TempTableRowsSuffix(prepareType));
                    sbGlobal.AppendFormat("    -- выгрузка зависимых узлов для {0}\r\n", TableName);
                }

                // выгрузка зависимых узлов
                foreach (RepTableExportStructure exp in lst)
                {
                    // Each first-level body starts at indent level 1; the false fullTree argument
                    // lets optimised, inheriting descendants stop at a pointer comment.
                    sbGlobal.AppendFormat(ScriptCreatePrepareProcBody(doc, exp, 1, false, prepareType, checkNestedObject));
                }
                if (lst.Count > 0)
                {
                    sbGlobal.AppendFormat("END\r\n");
                }
            }


            {
                int spVersion; // для разных процедур REPL_*_PREPARE и REPL_*_PREPARE_OBJECT - разный номер определения коллизий 
                if (prepareType == EPrepareType.PREPARE_OBJECT)
                {
                    spVersion = 24;
                }
                else
                {
                    spVersion = 25;
                }
                // Closing part: the elapsed time is logged through USP_REPLICATION_LOG2_SAVE2
                // under the procedure's own name, then the batch ends with RETURN 0 and GO.
                // Example: 1500 ms elapsed is stored as 1.5000 seconds.
                sbGlobal.AppendFormat(@"
---------------------------------------------------------------------------------------------------
DECLARE @DURATION_SEC NUMERIC(18,4)
SET @DURATION_SEC = DATEDIFF ( millisecond , @START_OPERATION , GETDATE() )/1000.0 
EXEC USP_REPLICATION_LOG2_SAVE2 NULL, 
    @ID_REPLICATION_SESSION, 
    @PROCEDURE=@CurrProc, 
    @TYPE='INFO', 
    @TITLE='DURATION_SEC', 
    @DESCRIPTION = NULL, 
    @DURATION_SEC = @DURATION_SEC

RETURN 0      -- КОНЕЦ ПРОЦЕДУРЫ REPL_{0}_PREPARE{1}
GO", TableName, ProcPrepareNameSuffix(prepareType), spVersion);
                sbGlobal.AppendFormat(@"
------------------------------------------------------------------------", TableName);
                return sbGlobal.ToString();
            }


        }

        /// <summary>
        /// Builds REPL_&lt;table&gt;_PREPARE[_OBJECT]_INHERIT, the procedure that expands the
        /// dependent tree which an optimised PREPARE leaves out. The tree is taken from the
        /// document registered for this table name, and the walk starts at its top with fullTree
        /// true, so optimised, inheriting tables below are expanded in place rather than deferred
        /// again.
        /// </summary>
        public string ScriptCreatePrepareInheritProc(RepConfig repConfig, EPrepareType prepareType, bool checkNestedObject)
        {
            StringBuilder sbGlobal = new StringBuilder();
            StringBuilder sbParent = new StringBuilder();

            sbGlobal.AppendFormat(@"
--><-- 10650_REPL_{0}_PREPARE{1}_INHERIT --><--
IF OBJECT_ID('DBO.[REPL_{0}_PREPARE{1}_INHERIT]') IS NULL BEGIN
    EXEC('CREATE PROCEDURE DBO.[REPL_{0}_PREPARE{1}_INHERIT] AS RETURN')
    GRANT EXEC ON DBO.[REPL_{0}_PREPARE{1}_INHERIT] TO [PUBLIC] 
END
GO
ALTER PROCEDURE DBO.[REPL_{0}_PREPARE{1}_INHERIT] 
    @ID_REPLICATION_SESSION UNIQUEIDENTIFIER,
    @ID_REPLICATION_CONFIG UNIQUEIDENTIFIER,
	@FULL_EXPORT BIT = 1
AS
DECLARE @START_OPERATION DATETIME
DECLARE @CurrProc varchar(100)
SET @START_OPERATION = GETDATE()
SET @CurrProc = IsNULL(OBJECT_NAME(@@PROCID),'Запрос')

", TableName, ProcPrepareNameSuffix(prepareType));

            sbGlobal.AppendFormat("-- унаследованная выгрузка зависимых узлов для {0}\r\n", TableName);
            RepDocument doc = repConfig.RepDocumentByTableName(TableName);
            // A null node means "start at the top", and level 0 means the first layer gets neither
            // its own IF @@ROWCOUNT wrapper nor extra indent; the IF EXISTS below guards it
            // instead.
            AddChildRecursive(0, doc, sbParent, null, TableName, true, prepareType, checkNestedObject);
            if (!String.IsNullOrEmpty(sbParent.ToString()))
            {
                // только для таблиц подчиненных ролям, чтобы не выгружать данные дважды
                sbGlobal.AppendFormat("\r\nIF EXISTS (SELECT 1 FROM #{0}${1}) BEGIN\r\n", TableName, TempTableRowsSuffix(prepareType));
                sbGlobal.Append(sbParent);
                sbGlobal.AppendFormat("END\r\n");
            }

            int spVersion; // для разных процедур REPL_*_PREPARE и REPL_*_PREPARE_OBJECT - разный номер определения коллизий 
            if (prepareType == EPrepareType.PREPARE_OBJECT)
            {
                spVersion = 24;
            }
            else
            {
                spVersion = 25;
            }
            sbGlobal.AppendFormat(@"
---------------------------------------------------------------------------------------------------
DECLARE @DURATION_SEC NUMERIC(18,4)
SET @DURATION_SEC = DATEDIFF ( millisecond , @START_OPERATION , GETDATE() )/1000.0 
EXEC USP_REPLICATION_LOG2_SAVE2 NULL, 
    @ID_REPLICATION_SESSION, 
    @PROCEDURE=@CurrProc, 
    @TYPE='INFO', 
    @TITLE='DURATION_SEC', 
    @DESCRIPTION = NULL, 
    @DURATION_SEC = @DURATION_SEC

RETURN 0      -- КОНЕЦ ПРОЦЕДУРЫ REPL_{0}_PREPARE{1}_INHERIT
GO", TableName, ProcPrepareNameSuffix(prepareType), spVersion);

            sbGlobal.AppendFormat(@"
------------------------------------------------------------------------
", TableName);

            return sbGlobal.ToString();
        }


        /// <summary>
        /// Emits the INSERT for one export node exp at the given indent level, then its children.
        /// Returns an empty string when checkNestedObject is set, exp's table is not a root object
        /// table and no object table lies below exp.
        /// </summary>
        public string ScriptCreatePrepareProcBody(RepDocument rootDoc, RepTableExportStructure exp, int level, bool fullTree, EPrepareType prepareType, bool checkNestedObject)
        {
            // The document's flattened tree is rebuilt here by ExportTablesAll on every call and
            // again inside AddChildRecursive, so each inherited subtree is part of the pruning
            // check.
            RepTable repTableThis = exp.Parent.RepTableByName(exp.TableNameLocal, true);
            if (checkNestedObject && !repTableThis.IsRootObjectTable && !ExportStructTreeContainsObject(rootDoc.ExportTablesAll(), exp.Id))
            {
                return String.Empty;
            }

            // The parent table is needed for the join: its real table links child rows by key, and
            // its rows table limits them to rows already chosen.
            RepTable repTableParent = exp.Parent.RepTableByName(exp.TableNameParent, true);

            // doc is the document registered for this node's table, if any; when it is null, the
            // node gets neither the nested-object join nor the DATE_MODIFIED column.
            RepDocument doc = rootDoc.Parent.RepDocumentByTableName(repTableThis.TableName);

            // For full preparation, a nested object whose document asks for it is limited to rows
            // already in its #TABLE$ROWS_OBJECT table, and among those to rows flagged FULL_EXPORT
            // unless the procedure runs with @FULL_EXPORT = 1.
            bool optimizeNestedObjects = prepareType == EPrepareType.PREPARE_FULL // оптимизация именно для полной выгрузки, объекты точно выгружены для полной
                && doc != null && doc.OptimizeNestedObjectExport; // есть объект и он задает оптимизацию;

            string dateModifiedColumn = null;
            string modifiedDateSelectRow = null;
            if (prepareType == EPrepareType.PREPARE_FULL
                && doc != null
                &&
                doc.CheckExportModification
                && repTableThis.isRootObjectTable)
            {
                dateModifiedColumn = ", DATE_MODIFIED";
                modifiedDateSelectRow = String.Format(", TCHD.{0}", doc.DateModifiedColumn);
            }

            StringBuilder sb = new StringBuilder();

            // Four spaces per level: level 1 gives 4 and level 2 gives 8, since PadLeft widens the
            // one-space string to that total width.
            string tab = "";
            if (level > 0)
            {
                tab = " ".PadLeft(level * 4, ' ');
            }

            sb.AppendFormat("\r\n");

            // Shape for child LINE under DOC with KeyFieldLocal ID_DOC and KeyFieldParent ID:
            // INSERT #LINE$ROWS (<LINE rows key>) SELECT DISTINCT TCHD.<key> FROM LINE TCHD JOIN
            // DOC TPAR ON TPAR.ID = TCHD.ID_DOC JOIN #DOC$ROWS TROWS ON TROWS.<DOC rows key> =
            // TPAR.<DOC rows key>. The parent's rows table must therefore be filled before this
            // statement runs.
            sb.AppendFormat("{0}INSERT #{1}${3} ({2}{4})\r\n", tab, repTableThis.TableName, repTableThis.PrimaryKeyForTableROWS, TempTableRowsSuffix(prepareType), dateModifiedColumn);
            sb.AppendFormat("{0}    SELECT DISTINCT TCHD.{2}{3} FROM {1} TCHD (NOLOCK)\r\n", tab, repTableThis.TableName, repTableThis.PrimaryKeyForTableROWS, modifiedDateSelectRow);
            sb.AppendFormat("{0}        INNER JOIN {1} TPAR (NOLOCK) ON TPAR.{2} = TCHD.{3}\r\n", tab, repTableParent.TableName, exp.KeyFieldParent, exp.KeyFieldLocal);
            sb.AppendFormat("{0}        INNER JOIN #{1}${3} TROWS ON TROWS.{2} = TPAR.{2}\r\n", tab, repTableParent.TableName, repTableParent.PrimaryKeyForTableROWS, TempTableRowsSuffix(prepareType));
            if (optimizeNestedObjects)
            {
                sb.AppendFormat("{0}        INNER JOIN #{1}$ROWS_OBJECT TRO ON TCHD.{2} = TRO.{2}\r\n", tab, repTableThis.TableName, repTableThis.PrimaryKeyForTableROWS);
            }
            // NOT EXISTS keeps the rows table free of repeated keys when several branches reach
            // the same row.
            sb.AppendFormat("{0}    WHERE NOT EXISTS(SELECT * FROM #{1}${3} T WHERE T.{2} = TCHD.{2})\r\n", tab, repTableThis.TableName, repTableThis.PrimaryKeyForTableROWS, TempTableRowsSuffix(prepareType));
            if (optimizeNestedObjects)
            {
                sb.AppendFormat("{0}        AND (TRO.FULL_EXPORT = 1 OR @FULL_EXPORT = 1)\r\n", tab);
            }

            // AddLinkCondition is raw SQL joined with AND inside this WHERE, so it can refer to
            // the TCHD, TPAR and TROWS aliases.
            if (!String.IsNullOrEmpty(exp.AddLinkCondition))
            {
                sb.AppendFormat("{0}        AND {1}\r\n", tab, exp.AddLinkCondition);
            }

            // A node's extra procedure runs right after its INSERT; any child block's IF
            // @@ROWCOUNT then follows this EXEC rather than the INSERT.
            if (!String.IsNullOrEmpty(exp.ExportProcName))
            {
                sb.AppendFormat("\r\n{0}    EXEC {1}\r\n", tab, exp.ExportProcName);
            }
            // The table's ExportOptimisation and the node's InheritTableTree alone decide whether
            // the children are left to the _INHERIT procedure.
            if (repTableThis.ExportOptimisation && exp.InheritTableTree)
            {
                sb.AppendFormat("    {0}-- зависимые узлы {1} выгружаются в REPL_{1}_PREPARE{2}_INHERIT\r\n", tab, repTableThis.TableName, ProcPrepareNameSuffix(prepareType));
            }
            else
            {
                // Children start one level deeper and are wrapped by AddChildRecursive in IF
                // @@ROWCOUNT > 0 BEGIN ... END.
                AddChildRecursive(level + 1, rootDoc, sb, exp, repTableThis.TableName, fullTree, prepareType, checkNestedObject);
            }

            return sb.ToString();
        }


        private void AddChildRecursive(int level, RepDocument rootDoc, StringBuilder sb, RepTableExportStructure exp, string parentName, bool fullTree, EPrepareType prepareType, bool checkNestedObject)
        {
            // The root document's whole flattened tree is rebuilt on each call and searched by
            // ParentId, so inherited subtrees are part of the walk.
            List<RepTableExportStructure> listAll = rootDoc.ExportTablesAll();
            if (checkNestedObject && exp != null)
            {
                if (!ExportStructTreeContainsObject(listAll, exp.Id))
                {
                    return;
                }
            }
            Guid expId;
            // A null node stands for the top, whose children carry an empty ParentId.
            if (exp == null)
            {
                expId = Guid.Empty;
            }
            else
            {
                expId = exp.Id;
            }
            // Exiting early on a leaf keeps an empty IF ... BEGIN END block out of the script.
            bool hasChild = false;
            foreach (RepTableExportStructure item in listAll)
            {
                if (item.ParentId == expId)
                {
                    hasChild = true;
                    break;
                }
            }
            if (!hasChild)
            {
                return;
            }

            string tab = "";
            if (level > 0)
            {
                tab = " ".PadLeft(level * 4, ' ');
            }

            if (level > 0)
            {
                // The check reads the row count of the statement written just before this call,
                // normally the parent's INSERT.
                sb.AppendFormat("\r\n{0}IF @@ROWCOUNT > 0\r\n{0}BEGIN\r\n", tab, parentName, TempTableRowsSuffix(prepareType));
            }
            int cnt = 0;
            string tab2 = tab + "    ";

            // одинаковые  записи удаляем
            Dictionary<Guid, RepTableExportStructure> listExp = new Dictionary<Guid, RepTableExportStructure>();
            // Keyed by node Id: the first node seen for each Id is kept and later ones with the
            // same Id are skipped, so each Id gives one INSERT.
            foreach (RepTableExportStructure item in listAll)
            {
                if (item.ParentId == expId)
                {
                    if (!listExp.ContainsKey(item.Id))
                    {
                        listExp[item.Id] = item;
                    }
                }
            }
            foreach (RepTableExportStructure item in listExp.Values)
            {
                // Both lookups pass true to RepTableByName, and both tables are needed: the parent
                // for the join and this table for the INSERT target.
                RepTable repTableParent = item.Parent.RepTableByName(item.TableNameParent, true);
                RepTable repTableThis = item.Parent.RepTableByName(item.TableNameLocal, true);

                RepDocument doc = rootDoc.Parent.RepDocumentByTableName(repTableThis.TableName);

                // Same pruning rule as in ScriptCreatePrepareProcBody, applied to each child, so
                // only a root object table or a branch leading to one survives.
                if (checkNestedObject
                    &&
                    !repTableThis.IsRootObjectTable
                    && item != null
                    &&
                    !this.ExportStructTreeContainsObject(listAll, item.Id)
                    )
                {
                    continue;
                }

                // Same nested-object and DATE_MODIFIED rules as in ScriptCreatePrepareProcBody,
                // decided per child from the document registered for its table.
                bool optimizeNestedObjects = prepareType == EPrepareType.PREPARE_FULL // оптимизация именно для полной выгрузки, объекты точно выгружены для полной
                    && doc != null && doc.OptimizeNestedObjectExport; // есть объект и он задает оптимизацию

                string dateModifiedColumn = null;
                string modifiedDateSelectRow = null;
                if (prepareType == EPrepareType.PREPARE_FULL
                    && doc != null
                    &&
                    doc.CheckExportModification
                    &&
                    repTableThis.isRootObjectTable)
                {
                    dateModifiedColumn = ", DATE_MODIFIED";
                    modifiedDateSelectRow = String.Format(", TCHD.{0}", doc.DateModifiedColumn);
                }

                // cnt only separates sibling blocks with a blank line; the first sibling gets
                // none.
                if (cnt++ > 0)
                {
                    sb.AppendLine("");
                }
                // Same INSERT shape as ScriptCreatePrepareProcBody, written one indent (tab2)
                // deeper than the enclosing IF block.
                sb.AppendFormat("{0}INSERT #{1}${3} ({2}{4})\r\n", tab2, repTableThis.TableName, repTableThis.PrimaryKeyForTableROWS, TempTableRowsSuffix(prepareType), dateModifiedColumn);
                sb.AppendFormat("{0}    SELECT DISTINCT TCHD.{2}{3} FROM {1} TCHD (NOLOCK)\r\n", tab2, repTableThis.TableName, repTableThis.PrimaryKeyForTableROWS, modifiedDateSelectRow);
                sb.AppendFormat("{0}        INNER JOIN {1} TPAR (NOLOCK) ON TPAR.{2} = TCHD.{3}\r\n", tab2, repTableParent.TableName, item.KeyFieldParent, item.KeyFieldLocal);
                sb.AppendFormat("{0}        INNER JOIN #{1}${3} TROWS (NOLOCK) ON TROWS.{2} = TPAR.{2}\r\n", tab2, repTableParent.TableName, repTableParent.PrimaryKeyForTableROWS, TempTableRowsSuffix(prepareType));
                if (optimizeNestedObjects)
                {
                    sb.AppendFormat("{0}        INNER JOIN #{1}$ROWS_OBJECT TRO ON TCHD.{2} = TRO.{2}\r\n", tab2, repTableThis.TableName, repTableThis.PrimaryKeyForTableROWS);
                }
                sb.AppendFormat("{0}    WHERE NOT EXISTS(SELECT * FROM #{1}${3} T WHERE T.{2} = TCHD.{2})\r\n", tab2, repTableThis.TableName, repTableThis.PrimaryKeyForTableROWS, TempTableRowsSuffix(prepareType));
                if (optimizeNestedObjects)
                {
                    sb.AppendFormat("{0}        AND (TRO.FULL_EXPORT = 1 OR @FULL_EXPORT = 1)\r\n", tab2);
                }
                if (!String.IsNullOrEmpty(item.AddLinkCondition))
                {
                    sb.AppendFormat("{0}        AND {1}\r\n", tab2, item.AddLinkCondition);
                }
                if (!String.IsNullOrEmpty(item.ExportProcName))
                {
                    sb.AppendFormat("\r\n{0}    EXEC {1}\r\n", tab, item.ExportProcName);
                }

                // With fullTree false (the main PREPARE), an optimised, inheriting child stops at
                // a pointer comment; with fullTree true (the _INHERIT procedure) it is expanded in
                // place.
                if (repTableThis.ExportOptimisation && !fullTree
                    && item.InheritTableTree)
                {
                    sb.AppendFormat("{0}-- зависимые узлы {1} выгружаются в REPL_{1}_PREPARE{2}_INHERIT\r\n", tab2 + "    ", repTableThis.TableName, ProcPrepareNameSuffix(prepareType));
                }
                else
                {
                    // The child's table name becomes parentName for the next level, whose blocks
                    // sit four spaces further in.
                    AddChildRecursive(level + 1, rootDoc, sb, item, item.TableNameLocal, fullTree, prepareType, checkNestedObject);
                }
            }
            // Closes the BEGIN opened for this level; level 0 opened none.
            if (level > 0)
            {
                sb.AppendFormat("{0}END\r\n", tab);
            }
        }

        /// <summary>
        /// Depth-first search below the node with Id parent: returns true as soon as a direct
        /// child's table is a root object table, otherwise true if any child's subtree holds one.
        /// Example: DOC → LINE → ITEM with only ITEM a root object table; the call for DOC's node
        /// finds LINE is not one, recurses into LINE, finds ITEM and returns true. There is no
        /// depth guard, so the ParentId links in tree must not form a cycle.
        /// </summary>
        private bool ExportStructTreeContainsObject(List<RepTableExportStructure> tree, Guid parent)
        {
            bool rv = false;
            Dictionary<Guid, RepTableExportStructure> listExp = new Dictionary<Guid, RepTableExportStructure>();
            foreach (RepTableExportStructure item in tree)
            {
                if (item.ParentId == parent)
                {
                    if (!listExp.ContainsKey(item.Id))
                    {
                        listExp[item.Id] = item;
                    }
                }
            }
            foreach (RepTableExportStructure item in listExp.Values)
            {
                RepTable repTableThis = item.Parent.RepTableByName(item.TableNameLocal);
                if (repTableThis.IsRootObjectTable)
                {
                    return true;
                }
                // Every child's subtree is searched before false can be returned; the result is
                // combined with OR across siblings.
                rv = ExportStructTreeContainsObject(tree, item.Id) || rv;
            }
            return rv;
        }

        public string ScriptImportTableTransform()
        {
            StringBuilder sb = new StringBuilder();
            if (TableTransform.Count > 0)
            {
                sb.AppendLine("");
                sb.AppendLine("-- трансформация импортируемых данных");
            }
            foreach (RepTableTransform item in TableTransform)
            {
                sb.AppendFormat("IF @REPL_VERSION = {0} EXEC {1}", item.ReplVersion, item.TransformProcName);
            }
            if (sb.Length > 0)
            {
                sb.AppendLine("");
            }
            return sb.ToString();
        }


        /// <summary>
        /// Walks TableFields to its final element; null when the list is empty.
        /// </summary>
        public RepTableField LastField()
        {
            RepTableField field = null;
            foreach (RepTableField fld in TableFields)
            {
                field = fld;
            }
            return field;
        }

        /// <summary>
        /// Drops and recreates the #REPL_&lt;TABLE&gt; import temp table. Its columns are every
        /// field that is imported, exported or is the local or global key, in TableFields order,
        /// followed by four BIT flags used by the import scripts: IN_OPEN_WORK_PERIOD defaults to 1
        /// and the others to 0. Example: fields ID (local key), NAME (imported) and NOTE (neither)
        /// give [ID], [NAME] and the four flags.
        /// </summary>
        public string ScriptCreateTempTable()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(@"IF OBJECT_ID('TEMPDB..{0}') IS NOT NULL DROP TABLE {0}
CREATE TABLE {0} (", TempTable);
            List<string> lst = new List<string>();
            foreach (RepTableField field in TableFields)
            {
                if (field.Import || IsPrimaryKeyLocal(field) || IsPrimaryKeyGlobal(field) || field.Export)
                {
                    lst.Add(String.Format("        [{0}] {1}", field.Name, field.SqlType()));
                }
            }
            // IN_OPEN_WORK_PERIOD starts at 1 so that every row is in the open period until
            // GenerateObjectCheckWorkPeriodScript clears it.
            lst.Add("        [IN_OPEN_WORK_PERIOD] BIT NOT NULL DEFAULT 1");
            lst.Add("        [FOR_INSERT] BIT NOT NULL DEFAULT 0");
            lst.Add("        [FOR_UPDATE] BIT NOT NULL DEFAULT 0");
            lst.Add("        [IS_ROW_EXISTS] BIT NOT NULL DEFAULT 0");
            // Every item but the final one ends with a comma and the final one closes the list;
            // the four flag lines mean the list is never empty.
            foreach (string item in lst)
            {
                sb.Append(item);
                if (item != lst[lst.Count - 1])
                {
                    sb.AppendLine(",");
                }
                else
                {
                    sb.AppendLine(")");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Filters only this table's own ExportTables by IsObjectMember; inherited subtrees from
        /// ExportTablesAll are not included.
        /// </summary>
        public List<RepTableExportStructure> ObjectMemberTables()
        {
            List<RepTableExportStructure> lst = new List<RepTableExportStructure>();
            foreach (RepTableExportStructure exp in ExportTables)
            {
                if (exp.IsObjectMember)
                {
                    lst.Add(exp);
                }
            }
            return lst;
        }

        /// <summary>
        /// Diagnostic dump to Trace: for a root object table it writes the table name, then each
        /// top-level object member (empty ParentId) indented four spaces, followed by its member
        /// descendants. Other tables write nothing.
        /// </summary>
        public void ObjectMemberTablesInfo()
        {
            StringBuilder sb = new StringBuilder();
            if (this.IsRootObjectTable)
            {
                Trace.WriteLine(String.Format("{0}", TableName));
                foreach (RepTableExportStructure exp in ExportTables)
                {
                    if (exp.IsObjectMember && exp.ParentId == Guid.Empty)
                    {
                        sb.AppendFormat("    {0}\r\n", exp.TableNameLocal);
                        ObjectMemberTablesChildInfo(1, sb, exp.Id, exp.TableNameLocal);
                    }
                }
            }
            if (sb.Length > 0)
            {
                Trace.Write(sb.ToString());
            }
        }

        /// <summary>
        /// Every child is printed one level deeper than its parent; siblings share one level.
        /// </summary>
        private void ObjectMemberTablesChildInfo(int level, StringBuilder sb, Guid parentId, string parentName)
        {
            // Going past 32 levels throws here, unlike ExportTablesRec, which only traces; a
            // ParentId cycle among members would also end here.
            if (level > 32)
            {
                throw new Exception("Вложенность дерева зависимостей для таблиц-членов объектов превышает 32");
            }
            string tab = "";
            if (level > 0)
            {
                // At level 1, tab is 4 spaces and tab2 is 8, so a first child line sits four
                // spaces to the right of its top-level member.
                tab = " ".PadLeft(level * 4, ' ');
            }

            string tab2 = tab + "    ";
            foreach (RepTableExportStructure exp in ExportTables)
            {
                if (exp.IsObjectMember && exp.ParentId == parentId)
                {
                    sb.AppendFormat("{0}{1}   ({2})\r\n", tab2, exp.TableNameLocal, exp.ToString());

                    ObjectMemberTablesChildInfo(level + 1, sb, exp.Id, exp.TableNameLocal);
                }
            }
        }

        /// <summary>
        /// Scans own ExportTables for the node with the given Id; if several match, the last wins,
        /// and null comes back when none does, including for Guid.Empty.
        /// </summary>
        public RepTableExportStructure GetSubTableExportStructure(Guid rtesId)
        {
            RepTableExportStructure rtesParent = null;
            foreach (RepTableExportStructure rtesItem in ExportTables)
            {
                if (rtesItem.Id == rtesId)
                {
                    rtesParent = rtesItem;
                }
            }
            return rtesParent;
        }

        /// <summary>
        /// Builds a nested IN condition that ties rows of tableName to the root rows named by
        /// templateWhereTopLevel, climbing from rtesThis through ParentId links up to this table.
        /// Each step wraps the parent's condition as KeyFieldLocal IN (SELECT T.KeyFieldParent FROM
        /// parentTable T WHERE &lt;parent condition&gt;). The climb ends where the table name
        /// equals TableName, so each chain of parents must lead back to this table.
        /// </summary>
        public string GenerateWhereSection(int level, RepTableExportStructure rtesThis, string tableName, string templateWhereTopLevel, bool useTempTable)
        {
            string tab = "";
            if (level > 0)
            {
                tab = " ".PadLeft(level * 4, ' ');
            }

            if (tableName == TableName)
            {
                // Example with root DOC (global GUID_DOC) and node LINE with KeyFieldLocal ID_DOC
                // and KeyFieldParent ID: the inner call for DOC returns the template filled with
                // GUID_DOC, giving ID_DOC IN (SELECT T.ID FROM DOC T WHERE GUID_DOC IN (...)).
                return String.Format(templateWhereTopLevel, PrimaryKeyGlobal); //  условие для корневой таблицы
            }
            string template = @"{0} IN (
    {4}    SELECT T.{1} FROM {2} T
    {4}    WHERE {3}
    {4})";
            RepTable repTable = Parent.RepTableByName(tableName);

            // For a node directly under the root this is null, and the next call returns at the
            // root check before using it.
            RepTableExportStructure rtesParent = GetSubTableExportStructure(rtesThis.ParentId); // таблица, от которой зависит rte

            string where = null;
            where = GenerateWhereSection(level + 1, rtesParent, rtesThis.TableNameParent, templateWhereTopLevel, useTempTable);

            RepTable repTablePar = Parent.RepTableByName(rtesThis.TableNameParent);

            // useTempTable switches the intermediate subqueries between the #REPL_ temp tables and
            // the real tables; the indent grows four spaces per level.
            return String.Format(template, rtesThis.KeyFieldLocal, rtesThis.KeyFieldParent, useTempTable ? repTablePar.TempTable : repTablePar.TableName, where, tab);
        }

        public string GenerateObjectDeleteScript(ObjectStructureSelector selector, bool checkWorkPeriodOnImport)
        {
            // Example for root DOC with checking on: GUID_DOC IN (SELECT R.GUID_DOC FROM #REPL_DOC
            // R WHERE R.IN_OPEN_WORK_PERIOD = 1). Members of documents outside the open period are
            // then not deleted; without checking there is no WHERE.
            string templateWhereTopLevel = "{0} IN (SELECT R.{0} FROM " + TempTable + " R";
            if (checkWorkPeriodOnImport)
            {
                templateWhereTopLevel += " WHERE R.IN_OPEN_WORK_PERIOD = 1";
            }
            templateWhereTopLevel += ")";
            string templateDelete = @"    DELETE {0} WHERE {1}
";

            string result = null;
            foreach (RepTableExportStructure rtesItem in ExportTables)
            {
                RepTable tblItem = Parent.RepTableByName(rtesItem.TableNameLocal);
                if (selector(rtesItem, tblItem))
                {
                    string expr = GenerateWhereSection(0, rtesItem, rtesItem.TableNameLocal, templateWhereTopLevel, false);
                    // AddLinkConditionForImport narrows the DELETE further with AND.
                    if (!String.IsNullOrEmpty(rtesItem.AddLinkConditionForImport))
                    {
                        expr = String.Format("{0} AND {1}", expr, rtesItem.AddLinkConditionForImport);
                    }
                    // Concatenating with a null result on the first pass adds nothing, so the
                    // first statement stands alone.
                    result = String.Format(templateDelete, tblItem.TableName, expr) + result;
                }
            }

            StringBuilder sb = new StringBuilder();
            if (!String.IsNullOrEmpty(result))
            {
                sb.AppendFormat("\r\nIF @CAN_UPDATE_ROW = 1 BEGIN\r\n{0}END\r\n", result);
            }
            return sb.ToString();
        }

        public string GenerateObjectInvalidateOwnerTransferScript()
        {


            string templateSet = @"
UPDATE {0} SET [OWNER_TRANSFER_VALID] = 0
WHERE {1}";

            string templateWhere = @"{0} NOT IN (SELECT V.ID_ROW_GLOBAL_REMOTE FROM @VALIDATED V)";

            string result = null;
            foreach (RepTableExportStructure rtesItem in ExportTables)
            {
                if (rtesItem.IsObjectMember)
                {
                    string expr = GenerateWhereSection(0, rtesItem, rtesItem.TableNameLocal, templateWhere, true);
                    RepTable tblItem = Parent.RepTableByName(rtesItem.TableNameLocal);

                    result = String.Format(templateSet, tblItem.TempTable, expr) + result;
                }
            }

            return result;
        }

        public string GenerateObjectCheckWorkPeriodScript(ObjectStructureSelector selector)
        {
            string result = String.Format(@"
-- сбросить флаг 'В открытом периоде' на корневой таблице и на таблицах-членах объекта:
IF DBO.FN_GET_SYS_OPTION_SKIP_WORK_PERIOD_CHK() = 0 
BEGIN
    UPDATE {0} SET IN_OPEN_WORK_PERIOD = 0 WHERE {1} IN (
            SELECT CWP.ID_DOCUMENT_GLOBAL FROM #REPL_DOCUMENT_IMPORT_CHECK_WORK_PERIOD CWP WHERE CWP.IN_OPEN_WORK_PERIOD = 0
    )", TempTable, PrimaryKeyGlobal);

            // Member conditions read the root temp table's flag, so the root UPDATE already at the
            // start of result must run first.
            string templateWhereTopLevel = "{0} IN (SELECT R.{0} FROM " + TempTable + " R WHERE R.IN_OPEN_WORK_PERIOD = 0)";
            string templateUpdate = @"
    UPDATE {0} SET IN_OPEN_WORK_PERIOD = 0 WHERE {1}";
            foreach (RepTableExportStructure rtesItem in ExportTables)
            {
                RepTable tblItem = Parent.RepTableByName(rtesItem.TableNameLocal);
                if (selector(rtesItem, tblItem))
                {
                    string expr = GenerateWhereSection(0, rtesItem, rtesItem.TableNameLocal, templateWhereTopLevel, true);
                    // Appended in ExportTables order, unlike the delete script, which prepends.
                    result += String.Format(templateUpdate, tblItem.TempTable, expr);
                }
            }

            // A single IF EXISTS, so one error entry is written per run however many documents are
            // rejected.
            result += String.Format(@"
            
    -- есть документы, которые будут отклонены: попытка изменения документов в закрытом периоде - показать как ошибка
    IF EXISTS(SELECT 1 FROM {0} WHERE IN_OPEN_WORK_PERIOD = 0)    
    BEGIN
      DECLARE @MSG nvarchar(max)
      SET @MSG = 'Не импортирован: дата документа находится в закрытом периоде'

      DECLARE @LOG_SAVE_XML nvarchar(max)
      SET @LOG_SAVE_XML = '
          <XML>
            <ROW>
             <ID_REPLICATION_SESSION>' + CAST(@ID_REPLICATION_SESSION_PARAM AS VARCHAR(36)) + '</ID_REPLICATION_SESSION>
             <MSG_TYPE>ERR</MSG_TYPE>
             <MESSAGE>' + @MSG + '</MESSAGE>
             <DATE_OP>' + CONVERT(VARCHAR(19), GETDATE(), 121)  + '</DATE_OP>
            </ROW>
          </XML>'      
      EXEC REPLICATION_SESSION_LOG_SAVE @LOG_SAVE_XML
    END", TempTable);


            // Closes the BEGIN opened after the system-option check.
            result += "\r\nEND";
            return result;

        }

        /// <summary>
        /// True when any active document that checks the work period lists this table, by exact
        /// name, among the object-member nodes of its own table; false otherwise, including when no
        /// document is active.
        /// </summary>
        public bool CheckWorkPeriodOnImport(RepConfig repConf)
        {
            foreach (RepDocument item in repConf.DocumentsListActive())
            {
                if (item.CheckWorkPeriodOnImport)
                {
                    // The document's table is reached through two Parent steps and looked up by
                    // name, and only its own member nodes, not inherited ones, are searched.
                    RepTable tableDocument = item.Parent.Parent.RepTableByName(item.TableName);
                    foreach (RepTableExportStructure ms in tableDocument.ObjectMemberTables())
                    {
                        if (this.tableName == ms.TableNameLocal && ms.IsObjectMember)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Predicate that picks which export nodes a generator includes; it receives the node and
        /// the table that node points at.
        /// </summary>
        public delegate bool ObjectStructureSelector(RepTableExportStructure structure, RepTable table);

        /// <summary>
        /// Gives the key-column properties a drop-down in the property grid: an empty entry first,
        /// then every field name of the edited table. GetStandardValuesExclusive is not overridden,
        /// so the base TypeConverter's false still lets a name be typed freely.
        /// </summary>
        private class KeyFieldConverter : TypeConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                List<string> lst = new List<string>();
                RepTable table = context.Instance as RepTable;
                // When the grid is not editing a RepTable, the list stays empty and no entries are
                // offered.
                if (table != null)
                {
                    lst.Add("");
                    foreach (RepTableField item in table.TableFields)
                    {
                        lst.Add(item.Name);
                    }
                }

                StandardValuesCollection valuesCollection = new StandardValuesCollection(lst);

                return valuesCollection;
            }
        }
    }
}
