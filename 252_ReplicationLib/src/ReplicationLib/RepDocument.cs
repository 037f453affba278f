/*
 * Holds the replication settings of one replicated object, keyed by its root table, and turns them
 * into XML and into pieces of SQL script text. An instance always belongs to a RepConfig, and
 * every RepTable lookup goes one level further up, through Parent.Parent. ExportTables holds the
 * tree of tables exported with the root, linked through ParentId. ExportTablesAll flattens that
 * tree, expanding any entry that inherits another table's tree, and ChildDocumentList and
 * ChildObject walk the flattened list. Serialize and Deserialize must agree on element names, and
 * each Script/Stript generator returns null while its enabling flag is off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.ComponentModel;
using System.Drawing.Design;
using System.Diagnostics;
using ralraRex.MetaData.Core;
using System.Data;

namespace ReplicationLib
{
    /// <summary>
    /// Clone below implements ICloneable. All other state is plain fields behind properties, and
    /// their attributes (Category, DisplayName, Description, Editor, TypeConverter, Browsable)
    /// decide how a property grid shows and edits them.
    /// </summary>
    public class RepDocument : ICloneable
    {
        /// <summary>
        /// Returns a shallow copy in which only the ExportTables list is rebuilt from per-entry
        /// Clone() calls, so editing the copy's tree leaves the original's list alone.
        /// MemberwiseClone copies every other field, including Id, parent and the memberTables
        /// reference. The copy therefore carries the same Id and shares the very same MemberTables
        /// list object with the original.
        /// </summary>
        public object Clone()
        {
            RepDocument result = (RepDocument)this.MemberwiseClone();
            // The fresh list must replace the copied reference before anything is added. Otherwise
            // the cloned entries would also be appended to the original's list, because both
            // objects would point at one list.
            result.ExportTables = new List<RepTableExportStructure>();
            foreach (RepTableExportStructure table in this.ExportTables)
            {
                RepTableExportStructure t = (RepTableExportStructure)table.Clone();
                result.ExportTables.Add(t);
            }
            return result;
        }

        /// <summary>
        /// The tree of tables exported together with the root table. Entries point at their parent
        /// entry through ParentId, and top-level entries carry the root table's name in
        /// TableNameParent. Deserialize fills it; ExportTablesFirstLevel, ExportTablesAll, Clone
        /// and Serialize read it.
        /// </summary>
        [Browsable(false)]
        public List<RepTableExportStructure> ExportTables
        {
            get
            {
                return this.exportTables;
            }
            set
            {
                this.exportTables = value;
            }
        }

        /// <summary>
        /// The subset of deserialized entries whose IsObjectMember is set. Deserialize adds the
        /// same objects to both lists, so every entry found here is also in ExportTables. Serialize
        /// does not write this list; it is rebuilt only from the entries' flags on load.
        /// </summary>
        [Browsable(false)]
        public List<RepTableExportStructure> MemberTables
        {
            get
            {
                return this.memberTables;
            }
            set
            {
                this.memberTables = value;
            }
        }

        /// <summary>
        /// Each constructed instance gets a new Guid. Deserialize and the Id setter replace it, and
        /// Clone keeps it unchanged.
        /// </summary>
        private Guid id = Guid.NewGuid();
        private string tableName;
        private string tableComment;
        private int tableNumber;
        private RepConfig parent;
        /// <summary>
        /// These initializers matter for objects built in code rather than loaded: a new object
        /// starts active, with owner transfer on, the DOC model, manual export allowed, work-period
        /// and export-modification checks on, and visible in the config form.
        /// </summary>
        bool isActive = true;
        private bool genTrigger;
        private string additionalTriggers;
        private bool fEnableOwnerTransfer = true;
        private bool inheritTableTree = false;
        /// <summary>
        /// Both lists start empty so Deserialize can append to them directly and the tree walkers
        /// work on a freshly constructed object.
        /// </summary>
        List<RepTableExportStructure> exportTables = new List<RepTableExportStructure>();
        List<RepTableExportStructure> memberTables = new List<RepTableExportStructure>();
        string fieldDocNum;
        string fieldDocDate;
        string fieldDocText;
        string fillSessionScript;
        string scriptExportFilter;
        string scriptSessionExportEnd;
        string scriptPostSessionImport;
        string deleteRLACondition;

        EPrepareScript fillSessionKind;
        EForReplicationModel replicationModel = EForReplicationModel.DOC;
        string filterForTrigger;
        bool forPreparedReplType = false;
        string scriptAffectedRowForTrigger;
        ETriggerType triggerType;
        bool broadcastChangesFromPeriferia = false;
        string scriptPrepareRootElement;
        bool forManualExport = true;
        EFilterColumnForPrepareProc filterColumnForPrepareProc;
        string primaryKeyGlobal;
        string triggerPreScript;
        string stateFieldName;
        string tableCodeOp;
        string scriptPostSessionRecalcDocSum;
        bool checkWorkPeriodOnImport = true;
        string dateModifiedColumn;
        string scriptPreSessionImport;
        bool setPreparedOnlyWithCenter = false;
        bool optimizeNestedObjectExport = false;
        string identityColumn;
        string filterForPrepareProcForCenter;
        string filterForPrepareProcForPeriferia;
        string scriptPrepareProcBefore;
        string scriptPrepareProcAfter;
        string scriptForPrepareProcAttributeValuesCustom;
        bool prepareAttributeValues;
        EFilterColumnForPrepareProc filterColumnForPrepareProcAttributeValues;
        bool checkExportModification = true;
        bool isVisibleInReplConfigForm = true;
        bool isReplicationNetwork;
        bool isTableUsedInSnapshot;
        string scriptExportFilter_Snapshot;
        string scriptPreSessionImport_Snapshot;
        string scriptPostSessionImport_Snapshot;

        /// <summary>
        /// The parent is required because the lookup methods reach RepTable data through
        /// parent.Parent and call RepDocumentByTableName on it. A null argument throws before any
        /// field is set, so every instance keeps a non-null parent for its whole life; the field
        /// has no setter.
        /// </summary>
        public RepDocument(RepConfig parent)
        {
            if (parent == null)
                throw new Exception("Не задан родитель RepConfiguration");
            this.parent = parent;
        }

        /// <summary>
        /// Вернуть все таблицы, у которых отец - корневая таблица текущего репликационного объекта
        /// </summary>
        /// <returns></returns>
        public List<RepTableExportStructure> ExportTablesFirstLevel()
        {
            // Scans one flat list and keeps entries whose TableNameParent equals the root table
            // name, so only direct children of the root come back, with no recursion and no
            // cloning. Example: entries DOC→ITEM, ITEM→LINE and DOC→NOTE with root DOC give ITEM
            // and NOTE.
            List<RepTableExportStructure> result = new List<RepTableExportStructure>();

            // With InheritTableTree the document's own ExportTables are not looked at here. The
            // entries come from the RepTable of the same name, compared against that table's
            // TableName.
            if (this.inheritTableTree)
            {
                RepTable table = parent.Parent.RepTableByName(tableName, true);
                foreach (RepTableExportStructure expStruc in table.ExportTables)
                {
                    if (expStruc.TableNameParent == table.TableName) result.Add(expStruc);
                }
            }
            else
            {
                foreach (RepTableExportStructure expStruc in ExportTables)
                {
                    if (expStruc.TableNameParent == this.TableName) result.Add(expStruc);
                }
            }
            return result;
        }

        /// <summary>
        /// Вернуть все таблицы документа, включая отцов
        /// </summary>
        /// <returns></returns>
        [Browsable(false)]
        public List<RepTableExportStructure> ExportTablesAll()
        {
            // Builds a depth-first flat list in which each entry is followed at once by the
            // entries it inherits, before its next sibling. With InheritTableTree, the RepTable's
            // entries come first and the document's own ExportTables are still appended after
            // them, so both sets appear. Entries taken straight from a list are the stored objects
            // themselves. Entries pulled in by an inheriting item are new clones made on every
            // call.
            List<RepTableExportStructure> result = new List<RepTableExportStructure>();
            if (this.inheritTableTree)
            {
                RepTable table = parent.Parent.RepTableByName(tableName, true);
                foreach (RepTableExportStructure expStruc in table.ExportTables)
                {
                    ExportTablesRec(0, result, expStruc);
                }
            }
            foreach (RepTableExportStructure expStruc in ExportTables)
            {
                //Здесь выгружаем отцов в том числе для inherited
                ExportTablesRec(0, result, expStruc);
            };
            return result;
        }

        /// <summary>
        /// Adds item to listAll. When item itself inherits a table tree, recurses into copies of
        /// that table's ExportTables so the inherited subtree sits under item. level counts depth
        /// from the top-level entry and feeds the limit check below.
        /// </summary>
        private void ExportTablesRec(int level, List<RepTableExportStructure> listAll, RepTableExportStructure item)
        {
            // The comparison happens before the increment. Calls at levels 0 through 32 add their
            // item; a call at level 33 writes the collected list to Trace and returns without
            // adding. This ends the expansion when tables inherit each other in a loop.
            if (level++ > 32)
            {
                StringBuilder e = new StringBuilder();
                foreach (RepTableExportStructure str in listAll)
                {
                    // The trace message lists every entry gathered so far, one per line, so the
                    // chain that ran too deep can be read off the output.
                    e.AppendFormat("{0}\r\n", str);
                };
                Trace.WriteLine("Уровень вложенности таблиц превышает 32: " + e.ToString());
                return;
            }

            listAll.Add(item);

            if (item.InheritTableTree)
            {
                RepTable table = parent.Parent.RepTableByName(item.TableNameLocal, true);
                foreach (RepTableExportStructure expStruc in table.ExportTables)
                {
                    RepTableExportStructure cl = (RepTableExportStructure)expStruc.Clone();
                    // Only the top-level entries of the inherited tree, which have no parent, are
                    // re-pointed at item. Deeper entries keep their ParentId and stay linked
                    // inside the inherited tree. The change is made on the clone, so the
                    // RepTable's stored entries are untouched.
                    if (cl.ParentId == Guid.Empty) cl.ParentId = item.Id;
                    // The already incremented level is passed on, so each inheritance step and
                    // each entry of it adds one to the depth.
                    ExportTablesRec(level, listAll, cl);
                }
            }
        }

        #region PROERTIES

        [Category("Trigger Подготовка к репликации")]
        [Description("Создать триггер для добавления в лог репликации и процедуру подготовки к репликации.")]
        [DisplayName("Создать триггер(ы) для логирования изменений")]
        public bool GenTrigger
        {
            get { return genTrigger; }
            set { genTrigger = value; }
        }
        [Category("Trigger Подготовка к репликации")]
        [Editor(typeof(ralraRex.MetaData.Client.Component.TextTypeEditor), typeof(UITypeEditor))]
        [DisplayName("Скрипт в начале триггера")]
        public string TriggerPreScript
        {
            get { return triggerPreScript; }
            set { triggerPreScript = value; }
        }
        /// <summary>
        /// The root table's global key column. ChildObject selects it from RSI and joins the parent
        /// table on it. StriptPrepareIdentity, ScriptResetFullExport and
        /// StriptFillSessionNestedObject use it as the row key. The DOC attribute-value template
        /// matches it to ATTRIBUTE_VALUES.ID_OBJECT. An empty value leaves those statements with a
        /// missing column name.
        /// </summary>
        [Category("Trigger Подготовка к репликации")]
        [DisplayName("Столбец для логирования")]
        [TypeConverter(typeof(SelectRepTableField))]
        [Description("Должен быть UNIQUEIDENTIFIER или совместимым с ним")]
        public string PrimaryKeyGlobal
        {
            get { return primaryKeyGlobal; }
            set { primaryKeyGlobal = value; }
        }
        [Category("Trigger Подготовка к репликации")]
        [Editor(typeof(ralraRex.MetaData.Client.Component.TextTypeEditor), typeof(UITypeEditor))]
        [DisplayName("Дополнительные триггеры")]
        public string AdditionalTriggers
        {
            get { return additionalTriggers; }
            set { additionalTriggers = value; }
        }
        /// <summary>
        /// Hidden from the grid but still written by Serialize and read by Deserialize, so a value
        /// set earlier survives save and load.
        /// </summary>
        [Category("Trigger Подготовка к репликации")]
        [Editor(typeof(ralraRex.MetaData.Client.Component.TextTypeEditor), typeof(UITypeEditor))]
        [Description("Фильтр используется в триггере при добавлении документа в лог репликации")]
        [Browsable(false)]
        [DisplayName("Фильтр для триггера подготовки к репликации")]
        public string FilterForTrigger
        {
            get { return filterForTrigger; }
            set { filterForTrigger = value; }
        }       
        [Category("Trigger Подготовка к репликации")]
        [Description("Для генерации триггера добавления документа в лог репликации")]
        [Editor(typeof(ralraRex.MetaData.Client.Component.TextTypeEditor), typeof(UITypeEditor))]
        [DisplayName("Скрипт отбора изменившихся записей в триггере")]
        public string ScriptAffectedRowForTrigger
        {
            get { return scriptAffectedRowForTrigger; }
            set { scriptAffectedRowForTrigger = value; }
        }
        [Category("Trigger Подготовка к репликации")]
        [Editor(typeof(ralraRex.MetaData.Client.Component.TextTypeEditor), typeof(UITypeEditor))]
        [DisplayName("Условие удаления из RLA записей с ГКР")]
        [Description("Условие удаления записей со статусом ГКР из лога репликации при смене контрагента у документа.\r\nДля документов, которые готовятся к репликации вручную.\r\n")]
        public string DeleteRLACondition
        {
            get { return deleteRLACondition; }
            set { deleteRLACondition = value; }
        }
        /// <summary>
        /// Picks the code shown by ToString: Dct, Dfa or Doc, and none for REPLICATION_CONFIG.
        /// Deserialize falls back to DOCUMENT for text it does not recognise.
        /// </summary>
        [Category("Trigger Подготовка к репликации")]
        [Description("Тип триггера и процедуры подготовки к репликации.")]
        [Editor(typeof(ralraRex.MetaData.Client.Component.TextTypeEditor), typeof(UITypeEditor))]
        [DisplayName("Тип триггера")]
        public ETriggerType TriggerType
        {
            get { return triggerType; }
            set { triggerType = value; }
        }
        /// <summary>
        /// Saved as the enum member's name and read back by matching that name as a string. Text
        /// that matches no name leaves the current setting as it is.
        /// </summary>
        [Category("Trigger Подготовка к репликации")]
        [DisplayName("Столбец для фильтра в процедуре подготовки к репликации REPL_SET_PREPARED_ для типа триггера DOCUMENT")]
        [Description("Этот фильтр формируется только если не задан фильтр для REPL_SET_PREPARED_")]
        [Editor(typeof(ralraRex.MetaData.Client.Component.TextTypeEditor), typeof(UITypeEditor))]
        public EFilterColumnForPrepareProc FilterColumnForPrepareProc
        {
            get { return filterColumnForPrepareProc; }
            set { filterColumnForPrepareProc = value; }
        }
        [DisplayName("Фильтр для центра(ов) в процедуре подготовки к репликации")]
        [Description("Для процедуры REPL_SET_PREPARED_, только для типа триггера DOCUMENT")]
        [Category("Trigger Подготовка к репликации")]
        [Editor(typeof(ralraRex.MetaData.Client.Component.TextTypeEditor), typeof(UITypeEditor))]
        public string FilterForPrepareProcForCenter
        {
            get { return filterForPrepareProcForCenter; }
            set { filterForPrepareProcForCenter = value; }
        }
        [Category("Trigger Подготовка к репликации")]
        [Editor(typeof(ralraRex.MetaData.Client.Component.TextTypeEditor), typeof(UITypeEditor))]
        [DisplayName("Фильтр для периферии в процедуре подготовки к репликации")]
        [Description("Для процедуры REPL_SET_PREPARED_, только для типа триггера DOCUMENT")]
        public string FilterForPrepareProcForPeriferia
        {
            get { return filterForPrepareProcForPeriferia; }
            set { filterForPrepareProcForPeriferia = value; }
        }
        [Description("В периферии для другой периферии объект по модели DOC готовиться к репликации не будет")]
        [DisplayName("Готовить к репликации только в схеме Центр-Периферия")]
        [Category("Trigger Подготовка к репликации")]
        public bool SetPreparedOnlyWithCenter
        {
            get { return setPreparedOnlyWithCenter; }
            set { setPreparedOnlyWithCenter = value; }
        }
        [Category("Trigger Подготовка к репликации")]
        [Editor(typeof(ralraRex.MetaData.Client.Component.TextTypeEditor), typeof(UITypeEditor))]
        [DisplayName("Скрипт в начале процедуры подготовки к репликации")]
        [Description("Скрипт в начале процедуры подготовки к репликации для процедуры REPL_SET_PREPARED_XXX")]
        public string ScriptPrepareProcBefore
        {
            get { return scriptPrepareProcBefore; }
            set { scriptPrepareProcBefore = value; }
        }
        [DisplayName("Скрипт в конце процедуры подготовки к репликации")]
        [Editor(typeof(ralraRex.MetaData.Client.Component.TextTypeEditor), typeof(UITypeEditor))]
        [Category("Trigger Подготовка к репликации")]
        [Description("Скрипт в конце процедуры подготовки к репликации для процедуры REPL_SET_PREPARED_XXX")]
        public string ScriptPrepareProcAfter
        {
            get { return scriptPrepareProcAfter; }
            set { scriptPrepareProcAfter = value; }
        }

        /// <summary>
        /// When this is non-empty and PrepareAttributeValues is on,
        /// ScriptForPrepareProcAttributeValues returns this text verbatim instead of a template. It
        /// is stored in XML under the element ScriptForPrepareProcAttributeValues, without the
        /// Custom suffix.
        /// </summary>
        [DisplayName("Скрипт для процедуры подготовки к репликации доп.атрибутов")]
        [Editor(typeof(ralraRex.MetaData.Client.Component.TextTypeEditor), typeof(UITypeEditor))]
        [Description("Скрипт для процедуры подготовки к репликации доп.атрибутов. Если не задан и если поднят флаг 'Готовить к репликации доп.атрибуты этого объекта', используется шаблонный скрипт")]
        [Category("Trigger Подготовка к репликации доп.атрибутов")]
        public string ScriptForPrepareProcAttributeValuesCustom
        {
            get { return scriptForPrepareProcAttributeValuesCustom; }
            set { scriptForPrepareProcAttributeValuesCustom = value; }
        }

        /// <summary>
        /// Its enum name is written into the DOC attribute-value template as a column name on both
        /// the root table and #CONTRACTOR_DATA; ID_STORE, for example, yields D.ID_STORE =
        /// CD.ID_STORE. The DCT template and a custom script do not use it.
        /// </summary>
        [Category("Trigger Подготовка к репликации доп.атрибутов")]
        [Editor(typeof(ralraRex.MetaData.Client.Component.TextTypeEditor), typeof(UITypeEditor))]
        [DisplayName("Столбец для фильтра в процедуре подготовки к репликации доп.атрибутов. Только для модели 'Документ'. Не используется в случае кастомного скрипта.")]
        public EFilterColumnForPrepareProc FilterColumnForPrepareProcAttributeValues
        {
            get { return filterColumnForPrepareProcAttributeValues; }
            set { filterColumnForPrepareProcAttributeValues = value; }
        }
        /// <summary>
        /// Master switch for ScriptForPrepareProcAttributeValues. While it is false, that method
        /// returns null even if a custom script is set.
        /// </summary>
        [Description("Готовить к репликации доп.атрибуты этого объекта")]
        [Category("Trigger Подготовка к репликации доп.атрибутов")]
        [DisplayName("Готовить к репликации доп.атрибуты этого объекта")]
        public bool PrepareAttributeValues
        {
            get { return prepareAttributeValues; }
            set { prepareAttributeValues = value; }
        }

        /// <summary>
        /// ScriptResetFullExport compares this column with the responded EXPORT_DATE. With
        /// OptimizeNestedObjectExport on, it must name a column of the root table for that text to
        /// be valid SQL.
        /// </summary>
        [Description("Используется для уменьшения избыточности передачи объекта. Обновляется в триггере подготовки к репликации")]
        [DisplayName("Столбец DATE_MODIFIED")]
        [TypeConverter(typeof(SelectRepTableField))]
        [Category("Оптимизация")]
        public string DateModifiedColumn
        {
            get { return dateModifiedColumn; }
            set { dateModifiedColumn = value; }
        }

        /// <summary>
        /// Saved to and read from the XML element GenScript, not IsActive. ToString shows it as a
        /// leading + or a space.
        /// </summary>
        [Category("Параметры")]
        [DisplayName("Включен в репликацию")]
        public bool IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }

        /// <summary>
        /// When set, ExportTablesFirstLevel takes its entries from the RepTable that has this
        /// object's TableName instead of from ExportTables. ExportTablesAll adds that table's tree
        /// before the object's own entries. ToString marks it with &lt;&gt;.
        /// </summary>
        [Category("Параметры")]
        [DisplayName("Наследовать дерево экспорта")]
        public bool InheritTableTree
        {
            get { return inheritTableTree; }
            set { inheritTableTree = value; }
        }
        /// <summary>
        /// Used only by StriptPrepareIdentity. An empty value makes that method return null even
        /// when OptimizeNestedObjectExport is on.
        /// </summary>
        [Description("Столбец IDENTITY корневой таблицы. При оптимизации избыточности передачи этого объекта как вложенного данные этого столбца выгружаются в файл REPL_NESTED_OBJECT_IDENTITY_MAP")]
        [Category("Оптимизация")]
        [DisplayName("Столбец IDENTITY")]
        [TypeConverter(typeof(SelectRepTableField))]
        public string IdentityColumn
        {
            get { return identityColumn; }
            set { identityColumn = value; }
        }
        [Category("Параметры")]
        [DisplayName("Отслеживать права владельца")]
        [Description("Для генерации столбцов на корневой таблице объекта, триггеров на корневой таблице и на таблицах-членах объекта, процедуры для передачи прав и т.п. Если флаг снят, нужно ОБЯЗАТЕЛЬНО УБРАТЬ особые столбцы таблицы из обмена!")]
        public bool EnableOwnerTransfer
        {
            get { return fEnableOwnerTransfer; }
            set { fEnableOwnerTransfer = value; }
        }

        /// <summary>
        /// Read-only and set once by the constructor. Parent.Parent is the object that RepTable
        /// lookups go to and that deserialized export entries are constructed with.
        /// </summary>
        [Browsable(false)]
        public RepConfig Parent
        {
            get { return parent; }
        }

        /// <summary>
        /// Builds a short list label: + or a space for IsActive, &lt;&gt; when inheriting, # or _
        /// for snapshot use, a trigger type code, then name and comment. Example: active, not
        /// inheriting, not in snapshot, DOCUMENT, name DOC, comment Docs gives "+_Doc DOC, Docs".
        /// </summary>
        public override string ToString()
        {
            string stringOut = isActive ? "+" : " ";
            stringOut += inheritTableTree ? "<>" : "";
            stringOut += IsTableUsedInSnapshot ? "#" : "_";
            stringOut += (this.triggerType == ETriggerType.DICTIONARY) ? "Dct" : "";
            stringOut += (this.triggerType == ETriggerType.DICTIONARY_FOR_ALL) ? "Dfa" : "";
            stringOut += (this.triggerType == ETriggerType.DOCUMENT) ? "Doc" : "";
            stringOut += string.Format(" {0}, {1}", tableName, tableComment);
            return stringOut;
        }

        /// <summary>
        /// Written first by Serialize and read back with root.GetGuid. A loaded object therefore
        /// keeps the Guid it was saved with, not the one made at construction.
        /// </summary>
        [Browsable(false)]
        public Guid Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Name of the root table. It is the key for RepTableByName lookups, the value top-level
        /// entries must carry in TableNameParent, and the base of the #&lt;TableName&gt;$... temp
        /// table names in the nested-object scripts.
        /// </summary>
        [Category("Объект")]
        [DisplayName("Имя корневой таблицы")]
        [Description("Имя корневой таблицы")]
        [TypeConverter(typeof(SelectTableEditor))]
        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }
        [Category("Объект")]
        [Description("Описание")]
        [DisplayName("Описание")]
        public string TableComment
        {
            get { return tableComment; }
            set { tableComment = value; }
        }
        /// <summary>
        /// Written as the numeric ID_TABLE in every generated script: the session item filter,
        /// object list rows, identity map, nested-object rows and attribute-value rows. Rows are
        /// matched to this object only by that number.
        /// </summary>
        [Category("Объект")]
        [DisplayName("Номер объекта")]
        [Description("Уникальный номер объекта")]
        public int TableNumber
        {
            get { return tableNumber; }
            set { tableNumber = value; }
        }
        [Category("Объект")]
        [Description("Краткое имя объекта. Используется в столбце CODE_OP таблицы CONTRACTS_MOVEMENT")]
        [DisplayName("Краткое имя объекта")]
        public string TableCodeOp
        {
            get { return tableCodeOp; }
            set { tableCodeOp = value; }
        }
        [Category("Объект")]
        [Description("Видимость в форме настройки репликации")]
        [DisplayName("Видимость в форме настройки репликации")]
        public bool IsVisibleInReplConfigForm
        {
            get { return isVisibleInReplConfigForm; }
            set { isVisibleInReplConfigForm = value; }
        }

        [Description("Элемент справочника в рамках Сети репликации - выгружать и загружать элементы справочников/документов в рамках сети репликации (В таблице требуется наличие поля ID_REPLICATION_NETWORK uniqueidentifier, для идентификации принадлежности строки справочника к сети)")]
        [DisplayName("Элемент справочника в рамках Сети репликации")]
        [Category("Объект")]
        public bool IsReplicationNetwork
        {
            get { return isReplicationNetwork; }
            set { isReplicationNetwork = value; }
        }
        [Description("Оптимизировать избыточность экспорта этого объекта как вложенного в составе других объектов")]
        [DisplayName("Оптимизировать избыточность экспорта этого объекта как вложенного")]
        [Category("Оптимизация")]
        public bool OptimizeNestedObjectExport
        {
            get { return optimizeNestedObjectExport; }
            set { optimizeNestedObjectExport = value; }
        }

        /// <summary>
        /// Picks the template in ScriptForPrepareProcAttributeValues: DOC and DCT each have one,
        /// and any other model gets null. Deserialize starts from DOC and recognises only DOC, DCT
        /// and REST by name.
        /// </summary>
        [Description("Разные потоки сессий и файлов")]
        [DisplayName("Модель репликации")]
        [Category("Параметры")]
        public EForReplicationModel ReplicationModel
        {
            get { return replicationModel; }
            set { replicationModel = value; }
        }
        [Category("Параметры")]
        [Description("При способе репликации PREPARED и PREPARED_AUTO этот документ готовится к репликации только вручную (не триггером).\r\nСмотреть вьюшку MV_REPL_DOCUMENT_PREPARED_REPL_TYPE")]
        [DisplayName("Для ручной подготовки к репликации")]
        public bool ForPreparedReplType
        {
            get { return forPreparedReplType; }
            set { forPreparedReplType = value; }
        }
        [DisplayName("Для ручного экспорта документов")]
        [Description("Этот документ можно экспортировать вручную. \r\nПункт \"Экспорт документов\"в контекстном меню в журнале сессий репликации")]
        [Category("Параметры")]
        public bool ForManualExport
        {
            get { return forManualExport; }
            set { forManualExport = value; }
        }

        [Category("Описание элемента сессии")]
        [DisplayName("Документ - дата")]
        [TypeConverter(typeof(SelectRepTableField))]
        [Description("Входит в описание строки сессии репликации.\r\nТакже по этому столбцу элементы отбираются из таблиц при ручном эспорте.\r\nЕсли столбец не задан, при ручном экспорте будут экспортироваться все элементы.")]
        public string FieldDocDate
        {
            get { return fieldDocDate; }
            set { fieldDocDate = value; }
        }
        [Category("Описание элемента сессии")]
        [TypeConverter(typeof(SelectRepTableField))]
        [DisplayName("Документ - номер")]
        public string FieldDocNum
        {
            get { return fieldDocNum; }
            set { fieldDocNum = value; }
        }
        [TypeConverter(typeof(SelectRepTableField))]
        [Category("Описание элемента сессии")]
        [DisplayName("Документ - текст")]
        public string FieldDocText
        {
            get { return fieldDocText; }
            set { fieldDocText = value; }
        }

        [Editor(typeof(ralraRex.MetaData.Client.Component.TextTypeEditor), typeof(UITypeEditor))]
        [DisplayName("Скрипт добавления элементов в сессию")]
        [Description("Скрипт добавления элементов в сессию в процедуре REPL_SESSION_FILL")]
        [Category("Создание сессии")]
        public string FillSessionScript
        {
            get { return fillSessionScript; }
            set { fillSessionScript = value; }
        }
        /// <summary>
        /// Deserialize recognises only the name of Custom. Any other text resets this to Default.
        /// </summary>
        [DisplayName("Способ добавления элементов в сессию")]
        [Category("Создание сессии")]
        public EPrepareScript FillSessionKind
        {
            get { return fillSessionKind; }
            set { fillSessionKind = value; }
        }
        [Description("WHERE-условие для ограничения вставки в REPLICATION_SESSION_ITEM в проце REPL_FILTER_REPLICATION_LOG")]
        [Editor(typeof(ralraRex.MetaData.Client.Component.TextTypeEditor), typeof(UITypeEditor))]
        [Category("Скрипт")]
        [DisplayName("EXPORT: Ограничения экспорта")]
        public string ScriptExportFilter
        {
            get { return scriptExportFilter; }
            set { scriptExportFilter = value; }
        }
        [DisplayName("EXPORT: В конце экспорта данных сессии")]
        [Editor(typeof(ralraRex.MetaData.Client.Component.TextTypeEditor), typeof(UITypeEditor))]
        [Category("Скрипт")]
        [Description("Скрипт в конце процедуры REPL_SESSION_EXPORT")]
        public string ScriptSessionExportEnd
        {
            get { return scriptSessionExportEnd; }
            set { scriptSessionExportEnd = value; }
        }
        [Category("Скрипт")]
        [Description("Скрипт, выполняемый в начале импорта сессии")]
        [Editor(typeof(ralraRex.MetaData.Client.Component.TextTypeEditor), typeof(UITypeEditor))]
        [DisplayName("IMPORT: 1 В начале импорта сессии")]
        public string ScriptPreSessionImport
        {
            get { return scriptPreSessionImport; }
            set { scriptPreSessionImport = value; }
        }
        [Editor(typeof(ralraRex.MetaData.Client.Component.TextTypeEditor), typeof(UITypeEditor))]
        [Category("Скрипт")]
        [DisplayName("IMPORT: 2 В конце импорта сессии")]
        [Description("Скрипт, выполняемый в конце импорта сессии")]
        public string ScriptPostSessionImport
        {
            get { return scriptPostSessionImport; }
            set { scriptPostSessionImport = value; }
        }
        [Category("Скрипт")]
        [Description("Скрипт выполняется в конце импорта сессии")]
        [DisplayName("IMPORT: Скрипт для пересчета итоговых сумм")]
        [Editor(typeof(ralraRex.MetaData.Client.Component.TextTypeEditor), typeof(UITypeEditor))]
        public string ScriptPostSessionRecalcDocSum
        {
            get { return scriptPostSessionRecalcDocSum; }
            set { scriptPostSessionRecalcDocSum = value; }
        }

        /// <summary>
        /// Saved as the text from bool.ToString() rather than as a bool argument, yet read back
        /// with GetBool like the other flags.
        /// </summary>
        [Description("При импорте сессии из периферии в центр рассылать изменения всем участникам. Ддя модели репликации DCT")]
        [Category("Импорт сессии")]
        [DisplayName("При импорте в центр рассылать всем")]
        public bool BroadcastChangesFromPeriferia
        {
            get { return broadcastChangesFromPeriferia; }
            set { broadcastChangesFromPeriferia = value; }
        }
        [Category("Импорт сессии")]
        [Description("Импортировать только те документы, дата проводок которых в открытом периоде. Для остальных в сессии репликации ставить состояние \"Не импортирован, т.к. дата документа находится в закрытом периоде\". Для таблиц, входящих в объект, должна быть задана корневая таблица объекта")]
        [DisplayName("При импорте учитывать открытый период")]
        public bool CheckWorkPeriodOnImport
        {
            get { return checkWorkPeriodOnImport; }
            set { checkWorkPeriodOnImport = value; }
        }

        [Category("Экспорт сессии")]
        [Description("Скрипт подготовки корневого элемента сессии (начало процедуры REPL_*_PREPARE")]
        [Editor(typeof(ralraRex.MetaData.Client.Component.TextTypeEditor), typeof(UITypeEditor))]
        [DisplayName("Скрипт подготовки элемента сессии")]
        public string ScriptPrepareRootElement
        {
            get { return scriptPrepareRootElement; }
            set { scriptPrepareRootElement = value; }
        }
        [Category("Экспорт сессии")]
        [Description("Проверять изменения этого объекта в входе выгрузки сессии по дате модификации. Для этого у объекта должен быть задан столбец дата модификации и у его таблицы глобальный ключ")]
        [DisplayName("Контролировать целостность экспорта")]
        public bool CheckExportModification
        {
            get { return checkExportModification; }
            set { checkExportModification = value; }
        }
        [TypeConverter(typeof(SelectRepTableField))]
        [Category("Trigger Подготовка к репликации")]
        [DisplayName("Поле состояния документа")]
        [Description("Поле (столбец типа VARCHAR) состояния документа. Если задано, объект готовится к репликации при способе репликации PROC_AUTO и PROC в состоянии PROC или DEL.")]
        public string StateFieldName
        {
            get { return stateFieldName; }
            set { stateFieldName = value; }
        }

        #region Snapshot properties
        
        /// <summary>
        /// ToString shows this as # when set and _ when not. Like BroadcastChangesFromPeriferia, it
        /// is saved through ToString().
        /// </summary>
        [Description("Участвует в первоначальной выгрузке")]
        [DisplayName("Участвует в первоначальной выгрузке")]
        [Category("Скрипт Snapshot")]
        public bool IsTableUsedInSnapshot
        {
            get { return isTableUsedInSnapshot; }
            set { isTableUsedInSnapshot = value; }
        }
        [DisplayName("EXPORT: Ограничения экспорта")]
        [Editor(typeof(ralraRex.MetaData.Client.Component.TextTypeEditor), typeof(UITypeEditor))]
        [Description("WHERE-условие для ограничения вставки в процедуре REPL_SNAPSHOT_EXPORT")]
        [Category("Скрипт Snapshot")]
        public string ScriptExportFilter_Snapshot
        {
            get { return scriptExportFilter_Snapshot; }
            set { scriptExportFilter_Snapshot = value; }
        }
        [Category("Скрипт Snapshot")]
        [Editor(typeof(ralraRex.MetaData.Client.Component.TextTypeEditor), typeof(UITypeEditor))]
        [DisplayName("IMPORT: 1 В начале импорта сессии")]
        [Description("Скрипт, выполняемый в начале импорта сессии")]
        public string ScriptPreSessionImport_Snapshot
        {
            get { return scriptPreSessionImport_Snapshot; }
            set { scriptPreSessionImport_Snapshot = value; }
        }
        [Editor(typeof(ralraRex.MetaData.Client.Component.TextTypeEditor), typeof(UITypeEditor))]
        [Description("Скрипт, выполняемый в конце импорта сессии")]
        [DisplayName("IMPORT: 2 В конце импорта сессии")]
        [Category("Скрипт Snapshot")]
        public string ScriptPostSessionImport_Snapshot
        {
            get { return scriptPostSessionImport_Snapshot; }
            set { scriptPostSessionImport_Snapshot = value; }
        }
        #endregion

        #endregion       

        /// <summary>
        /// Appends one child element per setting under root, then an ExportTables element holding
        /// one Table element per export entry, each filled by the entry's own Serialize. The
        /// element names here are the contract with Deserialize. Renaming one on only one side
        /// loses that setting when a saved object is read back.
        /// </summary>
        public void Serialize(XmlNode root)
        {
            Utils.AddNode(root, "Id", this.Id);
            Utils.AddNode(root, "TableName", this.TableName);
            Utils.AddNode(root, "TableComment", this.TableComment);
            Utils.AddNode(root, "TableNumber", this.TableNumber);
            Utils.AddNode(root, "GenTrigger", this.GenTrigger);
            // IsActive is saved under the element name GenScript, and Deserialize reads that
            // element back into IsActive.
            Utils.AddNode(root, "GenScript", this.IsActive);
            Utils.AddNode(root, "AdditionalTriggers", this.AdditionalTriggers);
            Utils.AddNode(root, "InheritTableTree", this.InheritTableTree);
            Utils.AddNode(root, "ScriptExportFilter", this.ScriptExportFilter);
            Utils.AddNode(root, "ScriptPostSessionImport", this.ScriptPostSessionImport);
            Utils.AddNode(root, "ScriptPreSessionImport", this.ScriptPreSessionImport);
            Utils.AddNode(root, "FieldDocNum", this.FieldDocNum);
            Utils.AddNode(root, "FieldDocDate", this.FieldDocDate);
            Utils.AddNode(root, "FieldDocText", this.FieldDocText);
            Utils.AddNode(root, "FillSessionScript", this.FillSessionScript);
            // Enum settings are saved as member names, and Deserialize matches those names as
            // strings. Renaming an enum member changes what previously saved files load as.
            Utils.AddNode(root, "FillSessionKind", this.FillSessionKind.ToString());
            Utils.AddNode(root, "ReplicationModel", this.ReplicationModel.ToString());
            Utils.AddNode(root, "FilterForTrigger", this.FilterForTrigger);
            Utils.AddNode(root, "ForPreparedReplType", this.ForPreparedReplType);
            Utils.AddNode(root, "ScriptAffectedRowForTrigger", this.ScriptAffectedRowForTrigger);
            Utils.AddNode(root, "TriggerType", this.TriggerType.ToString());
            Utils.AddNode(root, "BroadcastChangesFromPeriferia", this.BroadcastChangesFromPeriferia.ToString());
            Utils.AddNode(root, "ScriptPrepareRootElement", this.ScriptPrepareRootElement);
            Utils.AddNode(root, "ForManualExport", this.ForManualExport);
            Utils.AddNode(root, "FilterColumnForPrepareProc", this.filterColumnForPrepareProc.ToString());
            Utils.AddNode(root, "StateFieldName", this.StateFieldName);
            Utils.AddNode(root, "DeleteRLACondition", this.DeleteRLACondition);
            Utils.AddNode(root, "EnableOwnerTransfer", this.EnableOwnerTransfer);
            Utils.AddNode(root, "PrimaryKeyGlobal", this.PrimaryKeyGlobal);
            Utils.AddNode(root, "TriggerPreScript", this.TriggerPreScript);
            Utils.AddNode(root, "TableCodeOp", this.TableCodeOp);
            Utils.AddNode(root, "ScriptPostSessionRecalcDocSum", this.ScriptPostSessionRecalcDocSum);
            Utils.AddNode(root, "CheckWorkPeriodOnImport", this.CheckWorkPeriodOnImport);
            Utils.AddNode(root, "SetPreparedOnlyWithCenter", this.SetPreparedOnlyWithCenter);
            Utils.AddNode(root, "DateModifiedColumn", this.DateModifiedColumn);
            Utils.AddNode(root, "OptimizeNestedObjectExport", this.OptimizeNestedObjectExport);
            Utils.AddNode(root, "IdentityColumn", this.IdentityColumn);
            Utils.AddNode(root, "FilterForPrepareProcForCenter", this.FilterForPrepareProcForCenter);
            Utils.AddNode(root, "FilterForPrepareProcForPeriferia", this.FilterForPrepareProcForPeriferia);
            Utils.AddNode(root, "CheckExportModification", this.CheckExportModification);
            Utils.AddNode(root, "ScriptSessionExportEnd", this.ScriptSessionExportEnd);
            Utils.AddNode(root, "ScriptPrepareProcBefore", this.ScriptPrepareProcBefore);
            Utils.AddNode(root, "ScriptPrepareProcAfter", this.ScriptPrepareProcAfter);
            Utils.AddNode(root, "ScriptForPrepareProcAttributeValues", this.ScriptForPrepareProcAttributeValuesCustom);
            Utils.AddNode(root, "PrepareAttributeValues", this.PrepareAttributeValues);
            Utils.AddNode(root, "FilterColumnForPrepareProcAttributeValues", this.filterColumnForPrepareProcAttributeValues.ToString());
            Utils.AddNode(root, "IsVisibleInReplConfigForm", this.IsVisibleInReplConfigForm);
            Utils.AddNode(root, "IsReplicationNetwork", this.IsReplicationNetwork);
            Utils.AddNode(root, "IsTableUsedInSnapshot", this.IsTableUsedInSnapshot.ToString());
            Utils.AddNode(root, "ScriptExportFilter_Snapshot", this.ScriptExportFilter_Snapshot);
            Utils.AddNode(root, "ScriptPreSessionImport_Snapshot", this.ScriptPreSessionImport_Snapshot);
            Utils.AddNode(root, "ScriptPostSessionImport_Snapshot", this.ScriptPostSessionImport_Snapshot);

            // The ExportTables container is written even when the list is empty, so every saved
            // object has it with zero or more Table children.
            XmlNode tableRoot = Utils.AddNode(root, "ExportTables", null);
            foreach (RepTableExportStructure est in this.ExportTables)
            {
                XmlNode tableNode = Utils.AddNode(tableRoot, "Table", null);
                est.Serialize(tableNode);
            }
        }

        /// <summary>
        /// Overwrites every setting from the child elements of root, then appends the saved export
        /// entries. ExportTables and MemberTables are not cleared first. On a freshly constructed
        /// object they end up holding exactly the saved entries, and each further call appends them
        /// again.
        /// </summary>
        public void Deserialize(XmlNode root)
        {
            this.Id = root.GetGuid("Id");
            this.TableName = Utils.GetString(root, "TableName");
            this.TableComment = Utils.GetString(root, "TableComment");
            this.TableNumber = Utils.GetInt(root, "TableNumber");
            this.GenTrigger = Utils.GetBool(root, "GenTrigger");
            this.IsActive = Utils.GetBool(root, "GenScript");
            this.AdditionalTriggers = Utils.GetString(root, "AdditionalTriggers");
            this.InheritTableTree = Utils.GetBool(root, "InheritTableTree");
            this.ScriptExportFilter = Utils.GetString(root, "ScriptExportFilter");
            this.ScriptPostSessionImport = Utils.GetString(root, "ScriptPostSessionImport");
            this.ScriptPreSessionImport = Utils.GetString(root, "ScriptPreSessionImport");
            this.FieldDocNum = Utils.GetString(root, "FieldDocNum");
            this.FieldDocDate = Utils.GetString(root, "FieldDocDate");
            this.FieldDocText = Utils.GetString(root, "FieldDocText");
            this.FillSessionScript = Utils.GetString(root, "FillSessionScript");

            // Reset first so the result is defined whatever the text is. Anything other than the
            // name of Custom becomes Default.
            this.fillSessionKind = EPrepareScript.Default;
            String ed = Utils.GetString(root, "FillSessionKind");
            if (ed == EPrepareScript.Custom.ToString()) this.fillSessionKind = EPrepareScript.Custom;

            // Same pattern: DOC is the fallback, and each of the three comparisons can only
            // confirm it or replace it.
            this.ReplicationModel = EForReplicationModel.DOC;
            ed = Utils.GetString(root, "ReplicationModel");
            if (ed == EForReplicationModel.DOC.ToString()) this.ReplicationModel = EForReplicationModel.DOC;
            if (ed == EForReplicationModel.DCT.ToString()) this.ReplicationModel = EForReplicationModel.DCT;
            if (ed == EForReplicationModel.REST.ToString()) this.ReplicationModel = EForReplicationModel.REST;

            this.FilterForTrigger = Utils.GetString(root, "FilterForTrigger");
            this.forPreparedReplType = Utils.GetBool(root, "ForPreparedReplType");
            this.scriptAffectedRowForTrigger = Utils.GetString(root, "ScriptAffectedRowForTrigger");
            this.BroadcastChangesFromPeriferia = Utils.GetBool(root, "BroadcastChangesFromPeriferia");

            // DOCUMENT is the fallback for null or unrecognised text. The four names are compared
            // as literals, so they must stay equal to the ETriggerType member names for saved
            // values to round-trip.
            this.TriggerType = ETriggerType.DOCUMENT;
            string s = Utils.GetString(root, "TriggerType");
            if (s == "DICTIONARY") this.TriggerType = ETriggerType.DICTIONARY;
            if (s == "DOCUMENT") this.TriggerType = ETriggerType.DOCUMENT;
            if (s == "DICTIONARY_FOR_ALL") this.TriggerType = ETriggerType.DICTIONARY_FOR_ALL;
            if (s == "REPLICATION_CONFIG") this.TriggerType = ETriggerType.REPLICATION_CONFIG;

            // Unlike the enum settings above, there is no reset before matching. Text that matches
            // none of the three names keeps whatever FilterColumnForPrepareProc held before, which
            // is the enum's default value on a new object.
            s = Utils.GetString(root, "FilterColumnForPrepareProc");
            if (s == "нет") this.FilterColumnForPrepareProc = EFilterColumnForPrepareProc.нет;
            if (s == "ID_STORE") this.FilterColumnForPrepareProc = EFilterColumnForPrepareProc.ID_STORE;
            if (s == "ID_CONTRACTOR") this.FilterColumnForPrepareProc = EFilterColumnForPrepareProc.ID_CONTRACTOR;

            this.StateFieldName = Utils.GetString(root, "StateFieldName");
            this.ScriptPrepareRootElement = Utils.GetString(root, "ScriptPrepareRootElement");
            this.ForManualExport = Utils.GetBool(root, "ForManualExport");
            this.DeleteRLACondition = Utils.GetString(root, "DeleteRLACondition");
            // EnableOwnerTransfer is the only flag read with an extra true argument to GetBool;
            // its field also starts as true.
            this.EnableOwnerTransfer = Utils.GetBool(root, "EnableOwnerTransfer", true);
            this.PrimaryKeyGlobal = Utils.GetString(root, "PrimaryKeyGlobal");
            this.TriggerPreScript = Utils.GetString(root, "TriggerPreScript");
            this.TableCodeOp = Utils.GetString(root, "TableCodeOp");
            this.ScriptPostSessionRecalcDocSum = Utils.GetString(root, "ScriptPostSessionRecalcDocSum");
            this.CheckWorkPeriodOnImport = Utils.GetBool(root, "CheckWorkPeriodOnImport");
            this.SetPreparedOnlyWithCenter = Utils.GetBool(root, "SetPreparedOnlyWithCenter");
            this.DateModifiedColumn = Utils.GetString(root, "DateModifiedColumn");
            this.OptimizeNestedObjectExport = Utils.GetBool(root, "OptimizeNestedObjectExport");
            this.IdentityColumn = Utils.GetString(root, "IdentityColumn");
            this.FilterForPrepareProcForCenter = Utils.GetString(root, "FilterForPrepareProcForCenter");
            this.FilterForPrepareProcForPeriferia = Utils.GetString(root, "FilterForPrepareProcForPeriferia");
            this.CheckExportModification = Utils.GetBool(root, "CheckExportModification");
            this.ScriptSessionExportEnd = Utils.GetString(root, "ScriptSessionExportEnd");
            this.ScriptPrepareProcBefore = Utils.GetString(root, "ScriptPrepareProcBefore");
            this.ScriptPrepareProcAfter = Utils.GetString(root, "ScriptPrepareProcAfter");
            this.ScriptForPrepareProcAttributeValuesCustom = Utils.GetString(root, "ScriptForPrepareProcAttributeValues");
            this.PrepareAttributeValues = Utils.GetBool(root, "PrepareAttributeValues");
            // Same unreset matching as FilterColumnForPrepareProc. Unmatched text keeps the
            // previous value of the attribute-values filter column.
            s = Utils.GetString(root, "FilterColumnForPrepareProcAttributeValues");
            if (s == "нет") this.FilterColumnForPrepareProcAttributeValues = EFilterColumnForPrepareProc.нет;
            if (s == "ID_STORE") this.FilterColumnForPrepareProcAttributeValues = EFilterColumnForPrepareProc.ID_STORE;
            if (s == "ID_CONTRACTOR") this.FilterColumnForPrepareProcAttributeValues = EFilterColumnForPrepareProc.ID_CONTRACTOR;
            this.IsVisibleInReplConfigForm = Utils.GetBool(root, "IsVisibleInReplConfigForm");
            this.IsReplicationNetwork = Utils.GetBool(root, "IsReplicationNetwork");
            this.IsTableUsedInSnapshot = Utils.GetBool(root, "IsTableUsedInSnapshot");
            this.ScriptExportFilter_Snapshot = Utils.GetString(root, "ScriptExportFilter_Snapshot");
            this.ScriptPreSessionImport_Snapshot = Utils.GetString(root, "ScriptPreSessionImport_Snapshot");
            this.ScriptPostSessionImport_Snapshot = Utils.GetString(root, "ScriptPostSessionImport_Snapshot");

            // Each saved Table element becomes a new entry, built with the config's parent, and is
            // added to ExportTables. Entries flagged IsObjectMember also go into MemberTables as
            // the same object, not a copy.
            XmlNodeList childList = root.SelectNodes("ExportTables/Table");
            if (childList != null)
            {
                foreach (XmlNode tableRoot in childList)
                {
                    RepTableExportStructure ret = new RepTableExportStructure(this.Parent.Parent);
                    ret.Deserialize(tableRoot);
                    if (ret.IsObjectMember) this.memberTables.Add(ret);
                    this.ExportTables.Add(ret);
                }
            }
        }

        /// <summary>
        /// Collects the objects nested inside this one. Every entry of the flattened tree,
        /// inherited parts included, whose local table is a root object table is mapped to the
        /// RepDocument of that table. Contains compares references, because RepDocument does not
        /// override Equals. An object reached through several entries therefore appears once, in
        /// first-seen order.
        /// </summary>
        public List<RepDocument> ChildDocumentList()
        {
            RepConfig rc = parent;
            List<RepDocument> docs = new List<RepDocument>();
            List<RepTableExportStructure> expStrucs = this.ExportTablesAll();
            foreach (RepTableExportStructure exps in expStrucs)
            {
                RepTable table = rc.Parent.RepTableByName(exps.TableNameLocal);
                if (table.IsRootObjectTable)
                {
                    RepDocument d = rc.RepDocumentByTableName(exps.TableNameLocal);
                    if (!docs.Contains(d)) docs.Add(d);
                }
            }
            return docs;
        }

        /// <summary>
        /// Generates SQL that fills #REPL_SESSION_OBJECT_LIST with rows pairing a root row of this
        /// session with a row of a nested root object. For each top-level entry of the flattened
        /// tree, it writes an INSERT when that entry's table is itself a root object table, then
        /// descends through ChildObjectChild. Returns an empty string when no entry has an empty
        /// ParentId.
        /// </summary>
        public string ChildObject()
        {
            System.Text.StringBuilder result = new StringBuilder();
            RepConfig rc = parent;
            string join = null;
            string join1 = null;
            foreach (RepTableExportStructure exps in ExportTablesAll())
            {
                // Для каждого дерева
                if (exps.ParentId == Guid.Empty)
                {
                    RepTable table = rc.Parent.RepTableByName(exps.TableNameLocal);
                    // The doubled braces become a literal {} at the start of each line, and each
                    // level later replaces that marker with its indentation. Example with parent
                    // DOC, local DOC_ITEM, both key fields ID_DOC, PrimaryKeyGlobal ID_GLOBAL and
                    // TableNumber 5: INNER JOIN DOC (NOLOCK) ON DOC.ID_DOC = DOC_ITEM.ID_DOC, then
                    // INNER JOIN #REPL_SESSION_ITEM RSI (NOLOCK) ON RSI.ID_ROW_GLOBAL =
                    // DOC.ID_GLOBAL, then WHERE RSI.ID_TABLE = 5.
                    join = string.Format(@"
{{}}    INNER JOIN {5} (NOLOCK) ON {5}.{3} = {2}.{4}
{{}}    INNER JOIN #REPL_SESSION_ITEM RSI (NOLOCK) ON RSI.ID_ROW_GLOBAL = {5}.{1}
{{}}WHERE RSI.ID_TABLE = {0}
", this.TableNumber, this.PrimaryKeyGlobal, exps.TableNameLocal, exps.KeyFieldParent, exps.KeyFieldLocal, exps.TableNameParent);

                    // Only a top-level table that is itself a root object produces an INSERT here.
                    // Its children are walked either way.
                    if (table.IsRootObjectTable)
                    {
                        result.AppendFormat("-- {0} -- {1}\r\n", exps.TableNameParent, exps.TableNameLocal);
                        result.AppendLine(@"INSERT #REPL_SESSION_OBJECT_LIST(ID_TABLE_ROOT, ID_ROW_GLOBAL_ROOT, ID_ROW_GLOBAL)");
                        // Selects this object's number, the root's global key from RSI and the
                        // nested table's own global key, so each row ties one session root to one
                        // nested object row.
                        result.AppendFormat(@"SELECT {0}, RSI.{1}, {3}.{2}
FROM {3} (NOLOCK)", this.TableNumber, this.PrimaryKeyGlobal, table.PrimaryKeyGlobal, exps.TableNameLocal);
                        // At the top level the {} markers are simply removed, so these joins start
                        // at the beginning of their lines.
                        join1 = join.Replace("{}", "");
                        result.Append(join1);
                        result.AppendLine("");
                    }
                    // The raw template, still holding its {} markers, is passed down so each
                    // deeper level can indent it and put its own join in front. ExportTablesAll is
                    // called again here rather than reusing the list being iterated.
                    ChildObjectChild(1, result, ExportTablesAll(), exps.Id, join);
                }

            }
            return result.ToString();
        }

        /// <summary>
        /// Handles the entries whose ParentId equals parent. It writes an INSERT for each one whose
        /// table is a root object table, then recurses into that entry's children with one more
        /// join added to the chain. Calls above level 32 return at once, the same limit value
        /// ExportTablesRec uses.
        /// </summary>
        private void ChildObjectChild(int level, StringBuilder sb, List<RepTableExportStructure> tree, Guid parent, string joinExp)
        {
            if (level > 32) return;
            RepConfig rc = this.parent;
            string join = null;
            string space = "";
            // Indentation is four spaces per level, plus four more in space4. Level 1 gives a
            // space4 of 8 spaces; level 2 gives 12.
            if (level > 0) space = " ".PadLeft(level * 4, ' ');
            string space4 = space + "    ";
            // Children are keyed by Id, so an entry listed more than once under the same parent is
            // written only once, and the first occurrence is kept.
            Dictionary<Guid, RepTableExportStructure> exps = new Dictionary<Guid, RepTableExportStructure>();
            foreach (RepTableExportStructure exp in tree)
            {
                if (exp.ParentId == parent && !exps.ContainsKey(exp.Id))
                {
                    exps[exp.Id] = exp;
                }
            }
            foreach (RepTableExportStructure exps1 in exps.Values)
            {
                RepTable table = rc.Parent.RepTableByName(exps1.TableNameLocal);
                // The inherited template gets this level's indentation in place of its {} markers.
                // joinExp itself keeps the markers for the next level down.
                join = joinExp.Replace("{}", space4);
                // join1 links this entry's table to its parent table and is written right after
                // FROM, so the joins run from the nested table up to the root and then to RSI.
                // Example: parent DOC_ITEM, local ITEM_SERIAL and both key fields ID_ITEM give
                // INNER JOIN DOC_ITEM (NOLOCK) ON ITEM_SERIAL.ID_ITEM = DOC_ITEM.ID_ITEM.
                string join1 = string.Format(@"{0}    INNER JOIN {1} (NOLOCK) ON {2}.{3} = {1}.{4}
", space4, exps1.TableNameParent, exps1.TableNameLocal, exps1.KeyFieldLocal, exps1.KeyFieldParent);
                if (table.IsRootObjectTable)
                {
                    RepDocument td = this.parent.RepDocumentByTableName(table.TableName);
                    sb.AppendFormat("{0}-- {1} -- {2}\r\n", space4, exps1.TableNameParent, exps1.TableNameLocal);
                    sb.AppendFormat("{0}INSERT #REPL_SESSION_OBJECT_LIST(ID_TABLE_ROOT, ID_ROW_GLOBAL_ROOT, ID_ROW_GLOBAL)\r\n", space4);
                    sb.AppendFormat(@"{4}SELECT {0}, RSI.{1}, {3}.{2}
{4}FROM {3} (NOLOCK)
{5}{6}
", this.TableNumber, this.PrimaryKeyGlobal, table.PrimaryKeyGlobal, exps1.TableNameLocal, space4, join1, join);
                }
                else
                {
                    // A table that is not a root object produces only a comment line and a blank
                    // line. The walk still continues below it, since nested root objects can sit
                    // deeper.
                    sb.AppendFormat("{0}-- {1} -- {2}\r\n", space4, exps1.TableNameParent, exps1.TableNameLocal);
                    sb.AppendLine("");
                }
                // The child's template is this level's already indented join1, prefixed with four
                // spaces, followed by the inherited template. At level 2, the FROM clause is
                // followed by its own join, the level 1 join, then the top-level joins to the root
                // and RSI.
                string childJoinExp = string.Format("    {0}{1}", join1, joinExp);
                ChildObjectChild(level + 1, sb, tree, exps1.Id, childJoinExp);
            }
        }

        /// <summary>
        /// Generates SQL that records, for nested rows exported without full data (FULL_EXPORT =
        /// 0), the global key, this table number and the local identity value in
        /// #REPL_NESTED_OBJECT_IDENTITY_MAP. Returns null unless OptimizeNestedObjectExport is on,
        /// IdentityColumn is set and the root RepTable has CreateReplaceRefTable set.
        /// </summary>
        public string StriptPrepareIdentity()
        {
            if (!this.OptimizeNestedObjectExport || string.IsNullOrEmpty(this.IdentityColumn))
            {
                return null;
            }

            RepTable table = this.Parent.Parent.RepTableByName(this.TableName);
            if (!table.CreateReplaceRefTable) return null;
            StringBuilder sb = new StringBuilder();
            // The temp table name is # plus TableName, $ and the RepTable's row-table suffix for
            // PREPARE_OBJECT, and the join column is the RepTable's PrimaryKeyForTableROWS. IF
            // EXISTS skips the INSERT when that table has no rows. Example: TableNumber 5,
            // IdentityColumn ID_DOC and PrimaryKeyGlobal ID_GLOBAL insert rows of (T.ID_GLOBAL, 5,
            // T.ID_DOC).
            return sb.AppendFormat(@"
IF EXISTS (SELECT * FROM #{2}${3})
    INSERT #REPL_NESTED_OBJECT_IDENTITY_MAP (ID_ROW_GLOBAL, ID_TABLE, ID_ROW_LOCAL)
    SELECT DISTINCT T.{0}, {5}, T.{1}
    FROM {2} T (NOLOCK)
	    INNER JOIN #{2}${3} RO ON T.{4} = RO.{4}
    WHERE RO.FULL_EXPORT = 0
", this.primaryKeyGlobal, this.IdentityColumn, this.TableName, table.TempTableRowsSuffix(EPrepareType.PREPARE_OBJECT), table.PrimaryKeyForTableROWS, this.TableNumber)
                .ToString();
        }

        /// <summary>
        /// Generates SQL that marks rows of the #&lt;TableName&gt;$ROWS_OBJECT temp table as not
        /// needing full export. Returns null unless OptimizeNestedObjectExport is on.
        /// </summary>
        public string ScriptResetFullExport()
        {
            if (!this.OptimizeNestedObjectExport)
            {
                return null;
            }
            RepTable table = this.Parent.Parent.RepTableByName(this.TableName);
            StringBuilder sb = new StringBuilder();
            // First UPDATE: a row drops to FULL_EXPORT = 0 when a responded-OK record for this
            // table shows it was exported after the row's last modification, and the row is not
            // itself a session item. A null modification date becomes 9999-12-31, which is never
            // earlier, so such rows keep full export. Second UPDATE: when FN_IsDctNotNeedExport
            // returns 1 for this table number, every row that is not a session item is reset,
            // whatever its dates.
            return sb.AppendFormat(@"
IF EXISTS(SELECT * FROM #{0}$ROWS_OBJECT)
BEGIN
    UPDATE TROWS SET TROWS.FULL_EXPORT = 0
    FROM #{0}$ROWS_OBJECT TROWS
	    INNER JOIN {0} TAB ON TROWS.{1} = TAB.{1}
    WHERE EXISTS (SELECT * FROM #REPL_SESSION_OBJECT_RESP_OK RSO 
                  WHERE RSO.ID_TABLE = {2} AND TROWS.{1} = RSO.ID_ROW_GLOBAL AND ISNULL(TAB.{3}, '9999-12-31') < RSO.EXPORT_DATE)
	    AND NOT EXISTS (SELECT * FROM #REPLICATION_SESSION_ITEM RSI WHERE RSI.ID_TABLE = {2} AND TROWS.{1} = RSI.ID_ROW_GLOBAL)

    IF dbo.FN_IsDctNotNeedExport({2}) = 1
    BEGIN
        UPDATE TROWS SET TROWS.FULL_EXPORT = 0
        FROM #{0}$ROWS_OBJECT TROWS
	        INNER JOIN {0} TAB ON TROWS.{1} = TAB.{1}
        WHERE 
	        NOT EXISTS (SELECT * FROM #REPLICATION_SESSION_ITEM RSI WHERE RSI.ID_TABLE = {2} AND TROWS.{1} = RSI.ID_ROW_GLOBAL)
    END    
END
", this.TableName, this.PrimaryKeyGlobal, this.TableNumber, this.DateModifiedColumn)
                .ToString();
        }

        /// <summary>
        /// Generates SQL that stores each distinct row of #&lt;TableName&gt;$ROWS_OBJECT in
        /// REPLICATION_SESSION_NESTED_OBJECT with its FULL_EXPORT flag. Rows that are already
        /// session items of this table are skipped. Returns null unless OptimizeNestedObjectExport
        /// is on. When ScriptResetFullExport's text runs earlier in the same batch, the flags
        /// copied here are the reset ones.
        /// </summary>
        public string StriptFillSessionNestedObject()
        {
            if (!this.OptimizeNestedObjectExport)
            {
                return null;
            }

            StringBuilder sb = new StringBuilder();
            // The text expects the surrounding procedure to declare @ID_REPLICATION_SESSION and to
            // have both temp tables in place.
            return sb.AppendFormat(@"
INSERT REPLICATION_SESSION_NESTED_OBJECT (ID_REPLICATION_SESSION, ID_TABLE, ID_ROW_GLOBAL, FULL_EXPORT)
SELECT DISTINCT @ID_REPLICATION_SESSION, {0}, RO.{1}, RO.FULL_EXPORT
FROM #{2}$ROWS_OBJECT RO
WHERE NOT EXISTS (SELECT * FROM #REPLICATION_SESSION_ITEM T WHERE T.ID_ROW_GLOBAL = RO.{1} AND T.ID_TABLE = {0})
", this.TableNumber, this.PrimaryKeyGlobal, this.TableName)
                .ToString();
        }


        /// <summary>
        /// Returns the SQL that fills #OBJECT_DATA with (config, table) pairs, deciding which
        /// replication configs receive this object's attribute-value changes. Returns null when
        /// PrepareAttributeValues is off, the custom script when it is non-empty, otherwise a
        /// template chosen by ReplicationModel, and null for any model other than DOC and DCT.
        /// </summary>
        public string ScriptForPrepareProcAttributeValues()
        {
            if (!this.PrepareAttributeValues)
            {
                return null;
            }
            if (!string.IsNullOrEmpty(this.ScriptForPrepareProcAttributeValuesCustom))
            {
                return this.ScriptForPrepareProcAttributeValuesCustom;
            }
            StringBuilder sb = new StringBuilder();
            if (this.ReplicationModel == EForReplicationModel.DOC)
            {
                // DOC template. On a center, rows of #AFFECTED_ROW go through
                // ATTRIBUTE_VALUES.ID_OBJECT to the root table's global key, then to
                // #CONTRACTOR_DATA by the filter column. Elsewhere, every active, non-self config
                // with export model CENTER whose config table row exports this number is chosen.
                // Example with table DOC, key ID_GLOBAL, filter ID_STORE and number 5: D.ID_GLOBAL
                // = AV.ID_OBJECT, D.ID_STORE = CD.ID_STORE, CD.ID_TABLE = 5.
                return sb.AppendFormat(
                @"
-- {0}
IF @SELF_IS_CENTER = 1
	INSERT #OBJECT_DATA (ID_REPLICATION_CONFIG, ID_TABLE)
	SELECT DISTINCT CD.ID_REPLICATION_CONFIG, CD.ID_TABLE
	FROM #AFFECTED_ROW T
		INNER JOIN ATTRIBUTE_VALUES AV ON T.ID_ROW_GLOBAL = AV.ID_ATTRIBUTE_VALUES
		INNER JOIN {1} D ON D.{2} = AV.ID_OBJECT
		INNER JOIN #CONTRACTOR_DATA CD ON D.{3} = CD.{3}
	WHERE CD.ID_TABLE = {4}
ELSE
	INSERT #OBJECT_DATA (ID_REPLICATION_CONFIG, ID_TABLE)
	SELECT DISTINCT RC.ID_REPLICATION_CONFIG, RCT.ID_TABLE
	FROM #AFFECTED_ROW T
		INNER JOIN (SELECT ID_REPLICATION_CONFIG, ID_CONTRACTOR_GLOBAL
					FROM REPLICATION_CONFIG WHERE IS_SELF = 0 AND IS_ACTIVE = 1 AND EXPORT_MODEL = 'CENTER')
			RC ON 1 = 1
		INNER JOIN REPLICATION_CONFIG_TABLE RCT ON RCT.ID_REPLICATION_CONFIG = RC.ID_REPLICATION_CONFIG
	WHERE RCT.EXPORT = 1 AND RCT.ID_TABLE = {4}
", this.TableComment, this.TableName, this.PrimaryKeyGlobal, this.FilterColumnForPrepareProcAttributeValues, this.TableNumber)
                            .ToString();
            }
            else if (this.ReplicationModel == EForReplicationModel.DCT)
            {
                // DCT template: every config in #REPL_CONFIG_ATTRIBUTE_EXPORT_FLAG gets this table
                // number, but only if #EXPORT_FLAG_DCT_ON_SELF has a row for the table. There is
                // no filtering per row of #AFFECTED_ROW.
                return sb.AppendFormat(
                @"
-- {0}
INSERT #OBJECT_DATA (ID_REPLICATION_CONFIG, ID_TABLE)
SELECT RC.ID_REPLICATION_CONFIG, {1}
FROM #REPL_CONFIG_ATTRIBUTE_EXPORT_FLAG RC
WHERE EXISTS (SELECT * FROM #EXPORT_FLAG_DCT_ON_SELF T WHERE T.ID_TABLE = {1})
", this.TableComment, this.TableNumber)
                            .ToString();
            }
            // Reached for REST or any other model without a template, so callers get null just as
            // when the feature is off.
            return null;
        }


    }
}
