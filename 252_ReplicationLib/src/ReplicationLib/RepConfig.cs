/*
 * Models one replication section and its XML form. RepConfig holds the documents to replicate, the
 * tables to import, the order in which documents are exported and two lists of compatible
 * versions, and it is bound to a RepConfiguration parent that also provides table lookups.
 * Serialize writes these as child elements and Deserialize reads them back, resolving the export
 * order by table name against documents that must already be loaded. RefreshImportTables and
 * RefreshExportObjectOrder bring the derived lists in line with the documents, and they ask the
 * user through ReplLog before dropping entries. RepTableExportStructure describes how a local
 * table links to a parent table by key fields; its nested converters fill the property grid's
 * field drop-downs. RepConfigTableImport holds one imported table name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ralraRex.MetaData.Core;
using System.Xml;
using ralraRex.MetaData.Client;
using System.ComponentModel;
using ralraRex.MetaData.Client.Component;
using System.Drawing.Design;
using System.Data;

namespace ReplicationLib
{
    /// <summary>
    /// Configuration part. Одна из многих конфигураций. Типовая настройка указателя на данные, которые будут реплицированы
    /// </summary>
    public class RepConfig:ICloneable
    {
        /// <summary>
        /// Идентификатор документа
        /// </summary>
        Guid id = Guid.NewGuid();
        /// <summary>
        /// название раздела репликации
        /// </summary>
        string name;
        /// <summary>
        /// описание настройки
        /// </summary>
        string description;
        /// <summary>
        /// Версия наших данных. Хранится в настройке
        /// </summary>
        string version;
        /// <summary>
        /// TSQL скрипт для проверки совместимости версии продуктов
        /// </summary>
        string compatProductVersionsScript;
        /// <summary>
        /// Stored, serialized and read back as the IsSnapshot element; nothing in this class
        /// branches on it.
        /// </summary>
        bool isSnapshot;

        /// <summary>
        /// Owning configuration, set once by the constructor and non-null for every constructed
        /// instance; MemberwiseClone copies the reference, so clones share it.
        /// </summary>
        private RepConfiguration parent;

        /// <summary>
        /// All documents of the section, active or not; the lookups below filter this list by
        /// IsActive or by replication model.
        /// </summary>
        List<RepDocument> documentsList = new List<RepDocument>();
        /// <summary>
        /// Tables to import, kept in step with the tables the documents reference by
        /// RefreshImportTables.
        /// </summary>
        List<RepConfigTableImport> importTables = new List<RepConfigTableImport>();
        /// <summary>
        /// Export sequence whose entries are references to objects held in documentsList, which is
        /// why Clone remaps them and Deserialize resolves them by name.
        /// </summary>
        List<RepDocument> exportObjectOrder = new List<RepDocument>();
        /// <summary>
        /// Product version strings; during Deserialize each one also becomes one INSERT line of
        /// CompatProductVersionsScript.
        /// </summary>
        List<string> compatibilityProductVersions = new List<string>(); 
        /// <summary>
        /// Replication version strings, stored and serialized as plain text.
        /// </summary>
        List<string> compatibilityReplVersions = new List<string>(); 

        /// <summary>
        /// Builds a copy with new lists, whose documents and import tables come from their own
        /// Clone methods; scalar fields, including Id, are copied as they are, so the clone keeps
        /// the same Id as this section.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone leaves the clone with the same parent; every list is given a new
            // instance below.
            RepConfig repConfig = (RepConfig)this.MemberwiseClone();
            repConfig.CompatibilityProductVersions = new List<string>(compatibilityProductVersions);
            repConfig.CompatibilityReplVersions = new List<string>(compatibilityReplVersions);
            repConfig.ExportObjectOrder = new List<RepDocument>();
            repConfig.ImportTables = new List<RepConfigTableImport>();
            repConfig.DocumentsList = new List<RepDocument>();
            // Cloned documents are new objects, so ExportObjectOrder is mapped onto these clones
            // by position in DocumentsList.
            foreach (RepDocument rep in DocumentsList)
            {
                RepDocument repClone = (RepDocument)rep.Clone();
                repConfig.DocumentsList.Add(repClone);
            }
            foreach (RepConfigTableImport tableImport in ImportTables)
            {
                RepConfigTableImport tableImportClone = (RepConfigTableImport)tableImport.Clone();
                repConfig.ImportTables.Add(tableImportClone);
            }
            foreach (RepDocument rep in ExportObjectOrder)
            {
                // Example: DocumentsList [A, B, C] and ExportObjectOrder [C, A] give the clone the
                // order [C', A']; an entry not found in DocumentsList is kept as the original
                // object.
                int idx = DocumentsList.IndexOf(rep);
                repConfig.ExportObjectOrder.Add(idx >= 0 ? repConfig.DocumentsList[idx] : rep);
            }
            return repConfig;
        }

        /// <summary>
        /// Throws when parent is null, so later calls such as ExportOptimisationTables can
        /// dereference parent without a check.
        /// </summary>
        public RepConfig(RepConfiguration parent)
        {
            if (parent == null)
            {
                throw new Exception("Не задан родитель RepConfiguration");
            }
            this.parent = parent;
        }

        public List<RepDocument> DocumentsList 
        {
            get { return documentsList; }
            set { documentsList = value; }
        }
        [Browsable(false)]
        public List<RepConfigTableImport> ImportTables
        {
            get { return importTables; }
            set { importTables = value; }
        }
        [Browsable(false)]
        public List<RepDocument> ExportObjectOrder
        {
            get { return exportObjectOrder; }
            set { exportObjectOrder = value; }
        }
        public List<string> CompatibilityProductVersions
        {
            get { return compatibilityProductVersions; }
            set { compatibilityProductVersions = value; }
        }
        
        public List<string> CompatibilityReplVersions
        {
            get { return compatibilityReplVersions; }
            set { compatibilityReplVersions = value; }
        }
        
        /// <summary>
        /// Delegates to the parent configuration; this section adds no filtering of its own.
        /// </summary>
        public List<RepTable> ExportOptimisationTables()
        {
            return parent.ExportOptimisationTables();
        }
        /// <summary>
        /// Builds a new list on each call, in DocumentsList order, of the documents whose IsActive
        /// is true; adding to or removing from the returned list does not change DocumentsList.
        /// </summary>
        public List<RepDocument> DocumentsListActive()
        {
            List<RepDocument> lst = new List<RepDocument>();
            foreach (RepDocument reprep in documentsList)
            {
                if (reprep.IsActive)
                {
                    lst.Add(reprep);
                }
            }
            return lst;
        }
        /// <summary>
        /// Returns the first active document whose TableName equals documentName exactly, case
        /// included, or null when there is no match or the match is inactive; unlike
        /// RepDocumentByTableName, it does no upper-casing.
        /// </summary>
        public RepDocument GetRepDocumentIfActive(string documentName)
        {
            List<RepDocument> lst = DocumentsListActive();
            foreach (RepDocument rep in lst)
            {
                if (rep.TableName == documentName)
                {
                    return rep;
                }
            }
            return null;
        }
        [Browsable(false)]
        public RepConfiguration Parent
        {
            get { return parent; }
        }
        #region ToString
        /// <summary>
        /// Shows just the section name; string.Format turns a null name into an empty string.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}",
                name               
                );
        }
        #endregion

        #region заполняемые свойства

        [Browsable(false)]
        public Guid Id
        {
            get { return id; }
            set { id = value; }
        }
        [Browsable(false)]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        [Browsable(false)]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string Version
        {
            get { return version; }
            set { version = value; }
        }
        /// <summary>
        /// Read-only, filled only by Deserialize from the product versions it reads; later edits to
        /// CompatibilityProductVersions do not rebuild it, and Serialize does not write it.
        /// </summary>
        public string CompatProductVersionsScript
        {
            get { return compatProductVersionsScript; }
        }
        public bool IsSnapshot
        {
            get { return isSnapshot; }
            set { isSnapshot = value; }
        }
     
        
        #endregion
        #region Сериализация

        /// <summary>
        /// Writes the scalar elements, then one container element per list with one child per
        /// entry; documents and import tables serialize themselves into their own child node.
        /// </summary>
        public void Serialize(XmlNode root)
        {
            Utils.AddNode(root, "Id", Id);
            Utils.AddNode(root, "Name", Name);
            Utils.AddNode(root, "Description", Description);
            Utils.AddNode(root, "Version", Version);
            Utils.AddNode(root, "IsSnapshot", IsSnapshot);

            // The container is written even for an empty list; Deserialize then finds no Version
            // children and adds nothing.
            XmlNode xmlCompatibilityProductVersions = Utils.AddNode(root, "CompatibilityProductVersions");
            foreach (string vers in compatibilityProductVersions)
            {
                XmlNode nodeVersions = Utils.AddNode(xmlCompatibilityProductVersions, "Version", vers);
            }

            XmlNode xmlCompatibilityReplVersions = Utils.AddNode(root, "CompatibilityReplVersions");
            foreach (string vers in compatibilityReplVersions)
            {
                XmlNode nodeVersions = Utils.AddNode(xmlCompatibilityReplVersions, "Version", vers);
            }
            
            
            XmlNode xmlConfigs = Utils.AddNode(root, "Documents");
            foreach (RepDocument conf in DocumentsList)
            {

                XmlNode xmlConfig = Utils.AddNode(xmlConfigs, "Document");
                conf.Serialize(xmlConfig);
            }

            XmlNode xmlImportedTables = Utils.AddNode(root, "ImportTables");
            foreach (RepConfigTableImport repConfigTableImport in ImportTables)
            {
                XmlNode xmlImportedTable = Utils.AddNode(xmlImportedTables, "Table");
                repConfigTableImport.Serialize(xmlImportedTable);
            }
            XmlNode xmlExportObjectOrder = Utils.AddNode(root, "ExportObjectOrder");
            foreach (RepDocument repExportObject in ExportObjectOrder)
            {
                // Only the name is stored; if two documents share a TableName, both entries come
                // back as the first match found by RepDocumentByTableName.
                Utils.AddNode(xmlExportObjectOrder, "TableName", repExportObject.TableName);
            }
        }

        /// <summary>
        /// Reads the element names written by Serialize and appends to the current lists without
        /// clearing them first; on a freshly constructed instance those lists start empty.
        /// </summary>
        public void Deserialize(XmlNode root)
        {
            Id = root.GetGuid("Id");
            Name = Utils.GetString(root, "Name");
            Description = Utils.GetString(root, "Description");
            Version = Utils.GetString(root, "Version");

            IsSnapshot = Utils.GetBool(root, "IsSnapshot");

            // Each product version becomes one line inserting it into the
            // #PRINOTO2_COMPATIBILITY_VERSION temp table; single quotes are doubled for T-SQL, so
            // the version text 7'1 is emitted as '7''1'.
            StringBuilder scriptBuild = new StringBuilder();
            string scriptText = string.Empty;
            XmlNodeList xmlCompatibilityProductVersions = root.SelectNodes("CompatibilityProductVersions/Version");
            // A missing container element matches no nodes and adds no entries.
            if (xmlCompatibilityProductVersions != null)
            {
                foreach (XmlNode xmlConfig in xmlCompatibilityProductVersions)
                {
                    compatibilityProductVersions.Add(xmlConfig.InnerText);
                    scriptText = @"INSERT #PRINOTO2_COMPATIBILITY_VERSION (DB_VERSION) SELECT '" + xmlConfig.InnerText.Replace("'", "''") + "'";
                    scriptBuild.AppendLine(scriptText);
                }
            }
            compatProductVersionsScript = scriptBuild.ToString();

            XmlNodeList xmlCompatibilityReplVersions = root.SelectNodes("CompatibilityReplVersions/Version");
            if (xmlCompatibilityReplVersions != null)
            {
                foreach (XmlNode xmlConfig in xmlCompatibilityReplVersions)
                {
                    compatibilityReplVersions.Add(xmlConfig.InnerText);
                }
            }
            
            
            // Documents are created with this section as owner, and they must be read before
            // ExportObjectOrder because its names are looked up among them.
            XmlNodeList xmlConfigs = root.SelectNodes("Documents/Document");
            if (xmlConfigs != null)
            {
                foreach (XmlNode xmlConfig in xmlConfigs)
                {
                    RepDocument rep = new RepDocument(this);
                    rep.Deserialize(xmlConfig);
                    DocumentsList.Add(rep);
                }
            }
            xmlConfigs = root.SelectNodes("ImportTables/Table");
            if (xmlConfigs != null)
            {
                foreach (XmlNode xmlConfig in xmlConfigs)
                {
                    // Import tables carry no owner reference; only their name is read.
                    RepConfigTableImport rep = new RepConfigTableImport();
                    rep.Deserialize(xmlConfig);
                    importTables.Add(rep);
                }
            }
            // Each stored name is resolved case-insensitively through RepDocumentByTableName; a
            // name that matches no loaded document is skipped, so no null entry is added here.
            xmlConfigs = root.SelectNodes("ExportObjectOrder/TableName");
            if (xmlConfigs != null)
            {
                foreach (XmlNode xmlConfig in xmlConfigs)
                {
                    RepDocument rep = RepDocumentByTableName(xmlConfig.InnerText);
                    if (rep != null)
                    {
                        ExportObjectOrder.Add(rep);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Collects the tables the documents reference: each document's own TableName plus both
        /// TableNameParent and TableNameLocal of every structure from ExportTablesAll. Unreferenced
        /// import entries are removed only on a Yes from ReplLog.Ask, while missing referenced
        /// tables are always appended. Names are compared by their Key() value. Example:
        /// ImportTables [A, X] with documents that reference A and B gives [A, B] on Yes or [A, X,
        /// B] otherwise.
        /// </summary>
        public void RefreshImportTables()
        {
            //закидываем в словарь уже имеющиеся импортируемые таблицы
            Dictionary<string, bool> tables = new Dictionary<string, bool>();
            // These keys are taken before any removal, and the add step below is decided against
            // them.
            foreach (RepConfigTableImport model in ImportTables)
            {
                string tableName = model.TableName.Key();
                if (!tables.ContainsKey(tableName))
                {
                    tables[tableName] = true;
                }
            }

            //смотрим какое количество реальных таблиц у нас участвует в репликации
            //т.е. получаем список таблиц.
            Dictionary<string, string> tablesList = new Dictionary<string, string>();
            // tablesList keeps the first original spelling seen for each key, and that spelling
            // becomes the name of any newly added import table.
            foreach (RepDocument rep in documentsList)
            {
                string tableNameKey = rep.TableName.Key();
                if (!tablesList.ContainsKey(tableNameKey))
                {
                    tablesList[tableNameKey] = rep.TableName;
                }
                foreach (RepTableExportStructure exportStruct in rep.ExportTablesAll())
                {
                    tableNameKey = exportStruct.TableNameParent.Key();
                    if (!tablesList.ContainsKey(tableNameKey))
                    {
                        tablesList[tableNameKey] = exportStruct.TableNameParent;
                    }
                    tableNameKey = exportStruct.TableNameLocal.Key();
                    if (!tablesList.ContainsKey(tableNameKey))
                    {
                        tablesList[tableNameKey] = exportStruct.TableNameLocal;
                    }
                }
            } 
            //удаляем таблицы, которые нам не нужны
            StringBuilder errorMessage = new StringBuilder();
            // Removals are collected first because ImportTables cannot be modified while a foreach
            // enumerates it.
            List<RepConfigTableImport> modelDelete = new List<RepConfigTableImport>();
            foreach (RepConfigTableImport model in ImportTables)
            {
                string modelTableKey = model.TableName.Key();
                if (!tablesList.ContainsKey(modelTableKey))
                {
                    modelDelete.Add(model);
                    // Each entry goes on its own line through ToString, which returns its
                    // TableName, and the whole text fills the {0} placeholder of the question.
                    errorMessage.AppendFormat("\r\n{0}", model);
                }
            }
            //если есть что удалить то удаляем (если пользователь согласен)
            if (modelDelete.Count > 0)
            {
                if (ReplLog.Ask("Удалить из списка импортируемых таблиц неиспользуемые таблицы {0} ?", errorMessage) == System.Windows.Forms.DialogResult.Yes)
                {
                    foreach (RepConfigTableImport model in modelDelete)
                    {
                        ImportTables.Remove(model);
                    }
                }
            }
            

            //проверяем - есть ли в списке ImportTables таблицы, которые основные участвующие
            foreach (string tableName in tablesList.Keys)
            {
                // Keys present before the removal step are skipped, so an existing import entry is
                // never added a second time.
                if (!tables.ContainsKey(tableName))
                {
                    //добавляем новую таблицу в настройки для импорта
                    RepConfigTableImport model = new RepConfigTableImport();
                    string tabName = tablesList[tableName];
                    model.SetTableName(tabName);
                    ImportTables.Add(model);
                }
            }
        }
        /// <summary>
        /// функция удаляет неиспользующиеся сессии из списка порядка экспорта объектов сессии
        /// и добавляет в конец списка новые активные сессии
        /// </summary>
        public void RefreshExportObjectOrder()
        {
            //закидываем в словарь уже имеющиеся в порядке экспорта сессии
            Dictionary<string, bool> docs = new Dictionary<string, bool>();
            foreach (RepDocument model in ExportObjectOrder)
            {
                string tableName = model.TableName.Key();
                if (!docs.ContainsKey(tableName))
                {
                    docs[tableName] = true;
                }
            }

            //смотрим какие активные сессии у нас участвуют в репликации
            Dictionary<string, bool> docsList = new Dictionary<string, bool>();
            foreach (RepDocument rep in DocumentsListActive())
            {
                string tableNameKey = rep.TableName.Key();
                if (!docsList.ContainsKey(tableNameKey))
                {
                    docsList[tableNameKey] = true;
                }
            }
            
            //удаляем лишние, которые нам не нужны
            StringBuilder errorMessage = new StringBuilder();
            List<RepDocument> modelDelete = new List<RepDocument>();
            foreach (RepDocument repDocument in ExportObjectOrder)
            {
                string docKey = repDocument.TableName.Key();
                if (!docsList.ContainsKey(docKey))
                {
                    modelDelete.Add(repDocument);
                    errorMessage.AppendFormat("\r\n{0}", repDocument.TableName);
                }
            }
            //если есть что удалить то удаляем (если пользователь согласен)
            if (modelDelete.Count > 0)
            {
                // With any answer other than Yes the stale entries stay, but new active documents
                // are still appended below.
                if (ReplLog.Ask("Удалить из списка порядка экспорта объектов сессии несуществующие объекты {0} ?", errorMessage) == System.Windows.Forms.DialogResult.Yes)
                {
                    foreach (RepDocument repDocument in modelDelete)
                    {
                        ExportObjectOrder.Remove(repDocument);
                    }
                }
            }

            //проверяем - есть ли новые сессиии, которые надо поместить в конец списка
            foreach (string tableName in docsList.Keys)
            {
                if (!docs.ContainsKey(tableName))
                {
                    //добавляем новую сессию в конец порядка экспорта
                    RepDocument repDocument = RepDocumentByTableName(tableName);
                    ExportObjectOrder.Add(repDocument);
                }
            }
        }
        /// <summary>
        /// возвращает все объекты репдок,  которые имеют модель DCT и имеющие указанную таблицу
        /// в полях TableNameParent  TableNameLocal класса RepTableExportSructure
        /// (таблица задействована в словарной репликации)
        /// </summary>
        /// <param name="tab"></param>
        /// <returns></returns>
        public List<RepDocument> RepDocDictionaryList(RepTable tab)
        {
            List<RepDocument> repDocList = new List<RepDocument>();
            foreach (RepDocument repDoc in DocumentsList)
            {
                if (repDoc.ReplicationModel == EForReplicationModel.DCT)
                {
                    foreach (RepTableExportStructure exportTable in repDoc.ExportTablesAll())
                    {
                        if (tab.TableName == exportTable.TableNameLocal || tab.TableName == exportTable.TableNameParent)
                        {
                            // Several structures of one document can match; Contains keeps the
                            // document from being listed twice.
                            if (!repDocList.Contains(repDoc))
                            {
                                repDocList.Add(repDoc);
                            }
                        }
                    }
                }
            }
            return repDocList;
        }
        /// <summary>
        /// является ли указанная таблица  участником словаря (DCT) любого из документов
        /// </summary>
        /// <param name="tab"></param>
        /// <returns></returns>
        public bool TableIsMemberOfDictionary(RepTable tab)
        {
            // True when any DCT document references the table, whether active or not.
            return RepDocDictionaryList(tab).Count > 0;
        }
        /// <summary>
        /// является ли указанная таблица хотя бы участником любого активного словаря (DCT)
        /// </summary>
        /// <param name="tab"></param>
        /// <returns></returns>
        public bool TableIsMemberOfDictionaryActive(RepTable tab)
        {
            // Walks the same list and returns true at the first active document; an empty list
            // gives false.
            foreach (RepDocument repDoc in RepDocDictionaryList(tab))
            {
                if (repDoc.IsActive)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Возвращает таблицы активных репдоков с моделью DCT  и корневые таблицы экспорта
        /// </summary>
        /// <returns></returns>
        public Dictionary<RepDocument, List<string>> TableAndRootDct(bool activeRepDocOnly)
        {
            Dictionary<RepDocument, List<string>> ret = new Dictionary<RepDocument, List<string>>();
            foreach (RepDocument repDoc in DocumentsList)
            {
                if (repDoc.ReplicationModel == EForReplicationModel.DCT)
                {
                    if (!activeRepDocOnly || repDoc.IsActive)
                    {
                        {
                            List<string> tableNameList = new List<string>();
                            foreach (RepTableExportStructure exportTable in repDoc.ExportTablesAll())
                            {
                                if (!tableNameList.Contains(exportTable.TableNameLocal))
                                {
                                    tableNameList.Add(exportTable.TableNameLocal);
                                }
                                if (!tableNameList.Contains(exportTable.TableNameParent))
                                {
                                    tableNameList.Add(exportTable.TableNameParent);
                                }
                            }
                            ret.Add(repDoc, tableNameList);
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the first document whose TableName matches ignoring case, both sides
        /// upper-cased, or null; active state is not checked. ToUpper is called on tableName, so it
        /// must not be null.
        /// </summary>
        public RepDocument RepDocumentByTableName(string tableName)
        {
            foreach (RepDocument rep in DocumentsList)
            {
                if (rep.TableName.ToUpper() == tableName.ToUpper())
                {
                    return rep;
                }
            }
            return null;
        }
    }
    /// <summary>
    /// Таблица родитель, к которой привязывается TableNameLocal при обработке порядка выгрузки данных
    /// Состоит из самой таблицы и KeyField для привязки
    /// </summary>
    public class RepTableExportStructure : ICloneable
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        Guid id = Guid.NewGuid();
        /// <summary>
        /// Идентификатор типа (для настройки)
        /// </summary>
        Guid parentId  = Guid.Empty;
        /// <summary>
        /// ссылка на родительский элемент. 
        /// нужно для того чтобы искать entity и определять логику записи
        /// </summary>
        RepConfiguration parent;
        /// <summary>
        /// имя локальной таблицы (обрабатываемой таблицы), которая в этой структуре является подчиненной
        /// </summary>
        string tableNameLocal;
        /// <summary>
        /// имя таблицы, к которой привязываемся, у таблицы должны быть связки
        /// </summary>
        string tableNameParent;

        /// <summary>
        /// ключевик, по которому выгружаем из локальной таблицы
        /// </summary>
        string keyFieldLocal;
        /// <summary>
        /// ключевик, по которому выгружаем родительскую таблицу
        /// </summary>
        string keyFieldParent;

        /// <summary>
        /// Defaults to false; this class only stores and serializes it.
        /// </summary>
        bool isObjectMember = false;
        /// <summary>
        /// Defaults to true; when set, ToString prefixes the text with "&lt;&gt; ".
        /// </summary>
        bool inheritTableTree = true;

        /// <summary>
        /// Backing field of the private ParentColumnForUpdate property, which is still serialized.
        /// </summary>
        string parentColumnForUpdate;
        /// <summary>
        /// дополнительный SQL-код для финальной выборки
        /// </summary>
        string addLinkCondition;
        /// <summary>
        /// дополнительный SQL-код для импорта
        /// </summary>
        string addLinkConditionForImport;
        /// <summary>
        /// Exposed as CheskObjectOwnerRight; defaults to false.
        /// </summary>
        bool cheskObjectOwnerRight = false;
        /// <summary>
        /// Процедура кастомизируемая. Вставляется в середину.
        /// С одной входной позицией - идентификатор экспорта
        /// </summary>
        string exportProcName;

        /// <summary>
        /// имя процедуры для экспорта
        /// </summary>
        [Description("Имя запускаемой сохраненной процедуры для экспорта. Например, когда требуется раскрутить дерево из таблицы, начиная с узлов заданного уровня")]
        [Category("Процедура")]
        [DisplayName("Имя процедуры для экспорта")]
        public string ExportProcName
        {
            get { return exportProcName; }
            set { exportProcName = value; }
        }
        /// <summary>
        /// наследовать параметры сессии, если таблица(дерево) не указаны а сессии, то берем ее параметры из родительской сессии
        /// </summary>
        [Category("Параметры")]
        [DisplayName("Наследовать дерево экспорта")]
        public bool InheritTableTree
        {
            get { return inheritTableTree; }
            set { inheritTableTree = value; }
        }

        #region свойства для таблицы
        [TypeConverter(typeof(SelectTableEditor))]
        [DisplayName("Имя таблицы")]
        [Category("Родительская таблица")]

        public string TableNameParent
        {
            get { return tableNameParent; }
            set { tableNameParent = value; }

        }
        /// <summary>
        /// Drop-down values are the fields of the table named by TableNameParent, so that table has
        /// to be set first or the list comes up empty.
        /// </summary>
        [TypeConverter(typeof(SelectTableNameParent))]
        [Category("Родительская таблица")]
        [DisplayName("Поле для связи")]
        [Description("Поле для связи с родительской таблицей")]
        public string KeyFieldParent
        {
            get { return keyFieldParent; }
            set { keyFieldParent = value; }

        }
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Category("Родительская таблица")]
        [DisplayName("Дополнительное условие для связи")]
        [Description("Дополнительное условие для связи подчиненной таблицы с родительской" +
                     " по соглашению:  " + 
                     " WHERE (TAB1 - подчиненная таблица, TAB2 - родительская таблица, TAB3 - #имя_родительской_таблицы$ROWS, @ID_REPLICATION_CONFIG - для кого сессия)"
                     )]
        public string AddLinkCondition
        {
            get { return addLinkCondition; }
            set { addLinkCondition = value; }
        }
        [Description("Дополнительное условие при импорте")]
        [DisplayName("Дополнительное условие при импорте")]
        [Category("Родительская таблица")]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        public string AddLinkConditionForImport
        {
            get { return addLinkConditionForImport; }
            set { addLinkConditionForImport = value; }
        }
        #endregion

        #region Таблица
        /// <summary>
        /// Drop-down values are the fields of the table named by TableNameLocal, so that table has
        /// to be set first or the list comes up empty.
        /// </summary>
        [Category(" Таблица")]
        [DisplayName("Поле для связи")]
        [Description("Поле для связи с подчиненной таблицей")]
        [TypeConverter(typeof(SelectTableNameLocal))]
        public string KeyFieldLocal
        {
            get { return keyFieldLocal; }
            set { keyFieldLocal = value; }

        }
        [Category(" Таблица")]
        [TypeConverter(typeof(SelectTableEditor))]
        [DisplayName("Имя таблицы")]
        public string TableNameLocal
        {
            get { return tableNameLocal; }
            set { tableNameLocal = value; }

        }
        #endregion

        #region Объект
        [Category("Объект репликации")]
        [DisplayName("Входит в этот объект")]
        [Description("Эта таблица входит в корень этого дерева экспорта.\r\n" +
                     "Используется для генерации: \r\n" +
                     "удаления данных из таблиц объекта (или корня дерева экспорта) при его импорте (процедуры _IMPORT)")]
        public bool IsObjectMember
        {
            get { return isObjectMember; }
            set { isObjectMember = value; }

        }
        [Description("Триггер нужен для: отслеживания изменений таблиц объекта и для контроля прав редактирования таблиц объекта. Учитывавется только если поднят флаг \"Входит в этот объект\"")]
        [Category("Объект репликации")]
        [DisplayName("Создать триггер для UPDATE корневой таблицы")]
        public bool CheskObjectOwnerRight
        {
            get { return cheskObjectOwnerRight; }
            set { cheskObjectOwnerRight = value; }
        }
        /// <summary>
        /// The property grid lists only public properties, so this one is not shown for editing,
        /// yet Serialize and Deserialize still carry its value.
        /// </summary>
        [TypeConverter(typeof(SelectTableNameParent))]
        [Description("Не используется! Столбец родительской таблицы для фиктивного UPDATE-а. " +
                     "Имеет смысл для таблицы, входящей в объект. " +
                     "Используется для генерации триггера контроля прав редактирования объекта")]
        [DisplayName("Столбец родительской таблицы для UPDATE")]
        [Category("Родительская таблица")]
        private string ParentColumnForUpdate
        {
            get { return parentColumnForUpdate; }
            set { parentColumnForUpdate = value; }
        }
        #endregion

        #region данные
        /// <summary>
        /// Идентификатор
        /// </summary>
        [Browsable(false)]
        public Guid Id
        {
            get { return id; }
            set { id = value; }
        }
        /// <summary>
        /// Идентификатор типа (для настройки)
        /// </summary>
        [Browsable(false)]
        public Guid ParentId
        {
            get { return parentId; }
            set { parentId = value; }
        }
        #endregion

        #region данные
        /// <summary>
        /// Stores parent as given with no null check; both type converters call
        /// Parent.RepTableByName on the edited instance.
        /// </summary>
        public RepTableExportStructure(RepConfiguration parent)
        {
            this.parent = parent;
        }
        /// <summary>
        /// Shallow copy that keeps the same Id, ParentId and parent reference; every other member
        /// is a string or bool, so editing the copy leaves this instance unchanged.
        /// </summary>
        public object Clone()
        {
            return (RepTableExportStructure)this.MemberwiseClone();
        }
        [Browsable(false)]
        public RepConfiguration Parent
        {
            get { return parent; }
        }
        #endregion

        #region ToString
        /// <summary>
        /// Example: TableNameLocal ORDERS, KeyFieldLocal ID and KeyFieldParent ORDER_ID with
        /// InheritTableTree true give "&lt;&gt; ORDERS.ID --&gt; ORDER_ID"; the parent table name
        /// is not shown.
        /// </summary>
        public override string ToString()
        {
            string ret = String.Format("{0}.{1} --> {2}",
                TableNameLocal,
                KeyFieldLocal,
                KeyFieldParent 
                );
            if(inheritTableTree)
                ret = "<> " + ret;
            return ret;
        }
        #endregion

        #region Сериализация
        /// <summary>
        /// Writes each member as one child element, including the private ParentColumnForUpdate;
        /// Deserialize reads the same element names.
        /// </summary>
        public virtual void Serialize(XmlNode root)
        {
            Utils.AddNode(root, "Id", Id);
            Utils.AddNode(root, "ParentId", ParentId);

            Utils.AddNode(root, "TableNameLocal", TableNameLocal);
            Utils.AddNode(root, "KeyFieldLocal", KeyFieldLocal);
            Utils.AddNode(root, "TableNameParent", TableNameParent);
            Utils.AddNode(root, "KeyFieldParent", KeyFieldParent);
            Utils.AddNode(root, "InheritTableTree", InheritTableTree);
            Utils.AddNode(root, "IsObjectMember", IsObjectMember);

            Utils.AddNode(root, "ParentColumnForUpdate", ParentColumnForUpdate);
            Utils.AddNode(root, "AddLinkCondition", AddLinkCondition);
            Utils.AddNode(root, "CheskObjectOwnerRight", CheskObjectOwnerRight);
            Utils.AddNode(root, "ExportProcName", ExportProcName);
            Utils.AddNode(root, "AddLinkConditionForImport", AddLinkConditionForImport);
        }

        /// <summary>
        /// Id and ParentId are replaced by the stored values, overriding the Guid generated when
        /// the object was constructed.
        /// </summary>
        public virtual void Deserialize(XmlNode root)
        {
            Id = Utils.GetGuid(root, "Id");
            ParentId = Utils.GetGuid(root, "ParentId");
          
            TableNameLocal = Utils.GetString(root, "TableNameLocal");
            KeyFieldLocal = Utils.GetString(root, "KeyFieldLocal");
            TableNameParent = Utils.GetString(root, "TableNameParent");
            KeyFieldParent = Utils.GetString(root, "KeyFieldParent");
            InheritTableTree = Utils.GetBool(root, "InheritTableTree");
            IsObjectMember = Utils.GetBool(root, "IsObjectMember");

            ParentColumnForUpdate = Utils.GetString(root, "ParentColumnForUpdate");
            AddLinkCondition = Utils.GetString(root, "AddLinkCondition");
            CheskObjectOwnerRight = Utils.GetBool(root, "CheskObjectOwnerRight");
            ExportProcName = Utils.GetString(root, "ExportProcName");
            AddLinkConditionForImport = Utils.GetString(root, "AddLinkConditionForImport");
        }

        #endregion

        #region SelectTableNameLocal

        /// <summary>
        /// Drives the KeyFieldLocal drop-down: returning true from GetStandardValuesSupported makes
        /// the grid offer a list, and GetStandardValues lists an empty entry followed by each field
        /// name of the table found through Parent.RepTableByName(TableNameLocal). The list stays
        /// empty when the edited object is not a RepTableExportStructure or no table is found.
        /// </summary>
        public class SelectTableNameLocal : TypeConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                List<string> list = new List<string>();

                RepTableExportStructure doc = context.Instance as RepTableExportStructure;

                if (doc != null)
                {
                    RepTable tab = doc.Parent.RepTableByName(doc.TableNameLocal);
                    if (tab != null)
                    {
                        // The leading empty entry lets the user clear the key field from the
                        // drop-down.
                        list.Add(string.Empty);
                        foreach (RepTableField field in tab.TableFields)
                        {
                            list.Add(field.Name);
                        }
                    }
                }
                return new TypeConverter.StandardValuesCollection(list);
            }
        }
        #endregion

        #region SelectTableNameParent
        /// <summary>
        /// Same pattern as SelectTableNameLocal, but it lists the fields of TableNameParent; it
        /// backs both KeyFieldParent and ParentColumnForUpdate.
        /// </summary>
        public class SelectTableNameParent : TypeConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                List<string> list = new List<string>();

                RepTableExportStructure doc = context.Instance as RepTableExportStructure;

                if (doc != null)
                {
                    RepTable tab = doc.Parent.RepTableByName(doc.TableNameParent);
                    if (tab != null)
                    {
                        list.Add(string.Empty);
                        foreach (RepTableField field in tab.TableFields)
                        {
                            list.Add(field.Name);
                        }
                    }
                }
                return new TypeConverter.StandardValuesCollection(list);
            }
        }
        #endregion
    }
    /// <summary>
    /// RepConfigTableImport
    /// </summary>
    public class RepConfigTableImport : ICloneable
    {
        #region данные
     
        /// <summary>
        /// Creates an entry with no name yet; the name is set through SetTableName or Deserialize.
        /// </summary>
        public RepConfigTableImport()
        {
        }
        /// <summary>
        /// Returns the bare table name, which RefreshImportTables places into its removal question.
        /// </summary>
        public override string ToString()
        {
            return TableName;
        }
        /// <summary>
        /// Shallow copy; the only state is a string, so the copy is independent of this instance.
        /// </summary>
        public object Clone()
        {
            return (RepConfigTableImport)this.MemberwiseClone();
        }
        /// <summary>
        /// TableName has no setter, so this and Deserialize are the only ways to give an entry its
        /// name.
        /// </summary>
        public void SetTableName(string tableName)
        {
            this.tableName = tableName;
        }
        /// <summary>
        /// имя таблицы
        /// </summary>
        [DisplayName("Имя таблицы")]
        [Category("Параметры")]
        public string TableName
        {
            get { return tableName; }
        }
        string tableName;

        #region Сериализация
        /// <summary>
        /// Writes the table name as the single child element read back by Deserialize.
        /// </summary>
        public void Serialize(XmlNode root)
        {
            Utils.AddNode(root, "TableName", tableName);
          
          
        }

        /// <summary>
        /// Overwrites any name set earlier with the stored TableName value.
        /// </summary>
        public void Deserialize(XmlNode root)
        {
            tableName = Utils.GetString(root, "TableName");

        }

        #endregion
        #endregion
    }
}
