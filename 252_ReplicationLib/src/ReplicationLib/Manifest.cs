/*
 * Models a replication manifest: a header with the version, contractor codes and ids, session
 * number and session id, plus one ManifestItem per ROW naming a table, its data file, its import
 * procedures, its row count and an extra file list. Manifest.Load fills all of this from an XML
 * file. Each ManifestItem keeps a reference to its Manifest so that its procedure-name getters can
 * read the manifest's ReplicationType. FileName, ImportProcName, LoadDataProcName and
 * ReplicationVersion fill in a default inside the getter when the field is null or empty, and
 * store it in the field, so the first read fixes the value.
 */
namespace ReplicationLib
{
    public class ManifestItem
    {
        /// <summary>
        /// Source for the FileName fallback and the table part of the default procedure names; Load
        /// sets it before the name properties.
        /// </summary>
        public string TableName { get; set; }
        private int rowCount;
        private string fileName;
        private string importProcName;
        private string loadDataProcName;
        /// <summary>
        /// Created once and never replaced; callers get this same list through Files and add to it
        /// directly, as Load does.
        /// </summary>
        private System.Collections.Generic.List<string> files = new System.Collections.Generic.List<string>();
        /// <summary>
        /// The procedure-name getters dereference this whenever their field is empty, so an item
        /// built with a null parent throws there unless both names were set explicitly.
        /// </summary>
        private Manifest parent;
        private bool skipCanImport;

        public ManifestItem(Manifest parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// Zero-based position of the ROW element within the manifest file, assigned by Load in
        /// document order.
        /// </summary>
        public int RowNumber { get; set; }

        public Manifest Parent
        {
            get
            {
                return parent;
            }
        }

        public string FileName
        {
            get
            {
                // A null or empty name falls back to TableName and is stored, so changing
                // TableName after the first read no longer changes FileName.
                if (string.IsNullOrEmpty(fileName))
                {
                    fileName = TableName;
                }
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }

        public string ImportProcName
        {
            get
            {
                // Example: with TableName "ORDERS", Replication gives "REPL_ORDERS_IMPORT" and
                // Snapshot gives "REPL_SNAPSHOT_ORDERS_IMPORT". For any other type the field stays
                // empty, the getter returns it as is, and the next read tries again.
                if (string.IsNullOrEmpty(importProcName))
                {
                    if (parent.ReplicationType == ralraRex.Replication.EReplicationType.Replication)
                    {
                        importProcName = string.Format("REPL_{0}_IMPORT", TableName);
                    }
                    if (parent.ReplicationType == ralraRex.Replication.EReplicationType.Snapshot)
                    {
                        importProcName = string.Format("REPL_SNAPSHOT_{0}_IMPORT", TableName);
                    }
                }
                return importProcName;
            }
            set
            {
                importProcName = value;
            }
        }

        public string LoadDataProcName
        {
            get
            {
                // Same rule as ImportProcName with a "_LOADDATA" suffix, e.g. Snapshot and
                // "ORDERS" give "REPL_SNAPSHOT_ORDERS_IMPORT_LOADDATA".
                if (string.IsNullOrEmpty(loadDataProcName))
                {
                    if (parent.ReplicationType == ralraRex.Replication.EReplicationType.Replication)
                    {
                        loadDataProcName = string.Format("REPL_{0}_IMPORT_LOADDATA", TableName);
                    }
                    if (parent.ReplicationType == ralraRex.Replication.EReplicationType.Snapshot)
                    {
                        loadDataProcName = string.Format("REPL_SNAPSHOT_{0}_IMPORT_LOADDATA", TableName);
                    }
                }
                return loadDataProcName;
            }
            set
            {
                loadDataProcName = value;
            }
        }

        public int RowCount
        {
            get
            {
                return rowCount;
            }
            set
            {
                rowCount = value;
            }
        }

        /// Пропуск проверки при импорте
        /// В случае тестовой выгрузки у нас нет ни каких настроенных связей
        ///как следствие вылетим при проверке.
        public bool SkipCanImport
        {
            get
            {
                return skipCanImport;
            }
            set
            {
                skipCanImport = value;
            }
        }

        /// <summary>
        /// The list Load fills from the ROW's FILES/FILE children, empty entries left out.
        /// </summary>
        public System.Collections.Generic.List<string> Files
        {
            get
            {
                return files;
            }
        }
    }

    /// <summary>
    /// Header values and the list of per-table items read from one manifest file; the replication
    /// type passed to the constructor decides the default procedure names of every item.
    /// </summary>
    public class Manifest
    {
        private string replicationVersion;
        private string contractorFromGlobalCode;
        private string contractorToGlobalCode;
        private string sessionNumber;
        /// <summary>
        /// Load only appends to this list and never clears it, so a second Load on the same
        /// instance adds a second set of items whose RowNumber starts again at 0.
        /// </summary>
        private System.Collections.Generic.List<ManifestItem> manifestItem = new System.Collections.Generic.List<ManifestItem>();

        /// <summary>
        /// The three ids stay Guid.Empty until set or loaded.
        /// </summary>
        private System.Guid idContactorFromGlobal = System.Guid.Empty;
        private System.Guid idContactorToGlobal = System.Guid.Empty;
        private System.Guid idSession = System.Guid.Empty;
        private ralraRex.Replication.EReplicationType replicationType;

        public Manifest(ralraRex.Replication.EReplicationType replicationType)
        {
            this.replicationType = replicationType;
        }

        public System.Collections.Generic.List<ManifestItem> ManifestItems
        {
            get
            {
                return manifestItem;
            }
        }

        public ralraRex.Replication.EReplicationType ReplicationType
        {
            get
            {
                return replicationType;
            }
            // Item procedure names that were already read keep the value built from the old type;
            // only names still empty pick up the new one.
            set
            {
                replicationType = value;
            }
        }

        public string ReplicationVersion
        {
            get
            {
                // An empty or missing version is reported as "1" and stored.
                if (string.IsNullOrEmpty(replicationVersion))
                {
                    replicationVersion = "1";
                }
                return replicationVersion;
            }
            set
            {
                replicationVersion = value;
            }
        }

        public string ContractorFromGlobalCode
        {
            get
            {
                return contractorFromGlobalCode;
            }
            set
            {
                contractorFromGlobalCode = value;
            }
        }

        public string ContractorToGlobalCode
        {
            get
            {
                return contractorToGlobalCode;
            }
            set
            {
                contractorToGlobalCode = value;
            }
        }

        public string SessionNumber { get { return sessionNumber; } set { sessionNumber = value; } }
        public System.Guid IdContactorFromGlobal { get { return idContactorFromGlobal; } set { idContactorFromGlobal = value; } }
        public System.Guid IdContactorToGlobal { get { return idContactorToGlobal; } set { idContactorToGlobal = value; } }
        public System.Guid IdSession { get { return this.idSession; } set { this.idSession = value; } }

        /// <summary>
        /// Throws before parsing when the file does not exist. The header values come from the
        /// first HEADER element anywhere in the document, and "//ROW" takes every ROW element at
        /// any depth in document order.
        /// </summary>
        public void Load(string fileName)
        {
            if (!System.IO.File.Exists(fileName))
            {
                throw new System.Exception(string.Format("Не найден файл {0}", fileName));
            }
            var doc = new System.Xml.XmlDocument();
            doc.Load(fileName);
            var nodeHeader = doc.SelectSingleNode("//HEADER");
            ReplicationVersion = ralraRex.MetaData.Core.Utils.GetString(nodeHeader, "REPLICATION_VERSION");
            ContractorFromGlobalCode = ralraRex.MetaData.Core.Utils.GetString(nodeHeader, "CONTRACTOR_FROM_GLOBAL_CODE");
            ContractorToGlobalCode = ralraRex.MetaData.Core.Utils.GetString(nodeHeader, "CONTRACTOR_TO_GLOBAL_CODE");
            SessionNumber = ralraRex.MetaData.Core.Utils.GetString(nodeHeader, "SESSION_NUMBER");
            IdContactorFromGlobal = ralraRex.MetaData.Core.Utils.GetGuid(nodeHeader, "ID_CONTRACTOR_FROM_GLOBAL");
            IdContactorToGlobal = ralraRex.MetaData.Core.Utils.GetGuid(nodeHeader, "ID_CONTRACTOR_TO_GLOBAL");
            IdSession = ralraRex.MetaData.Core.Utils.GetGuid(nodeHeader, "ID_SESSION");

            int iRow = 0;
            foreach (System.Xml.XmlNode itemNode in doc.SelectNodes("//ROW"))
            {
                var oItem = new ManifestItem(this);
                // Post-increment: the first ROW gets 0, the second 1.
                oItem.RowNumber = iRow++;
                oItem.TableName = ralraRex.MetaData.Core.Utils.GetString(itemNode, "TABLE_NAME");
                // An empty value here is not kept: the FileName getter replaces it with TableName.
                oItem.FileName = ralraRex.MetaData.Core.Utils.GetString(itemNode, "FILE_NAME");
                // Empty procedure names from the file leave the getters to build the type-based
                // defaults.
                oItem.ImportProcName = ralraRex.MetaData.Core.Utils.GetString(itemNode, "IMPORT_PROCEDURE");
                oItem.LoadDataProcName = ralraRex.MetaData.Core.Utils.GetString(itemNode, "LOAD_DATA_PROCEDURE");
                oItem.RowCount = ralraRex.MetaData.Core.Utils.GetInt(itemNode, "ROWCOUNT");
                oItem.SkipCanImport = ralraRex.MetaData.Core.Utils.GetBool(itemNode, "SKIP_CAN_IMPORT");
                // Relative path, so only FILE elements under this ROW's own FILES element are
                // taken.
                System.Xml.XmlNodeList fileNodes = itemNode.SelectNodes("FILES/FILE");
                foreach (System.Xml.XmlNode oFile in fileNodes)
                {
                    if (!string.IsNullOrEmpty(oFile.InnerText))
                    {
                        oItem.Files.Add(oFile.InnerText);
                    }
                }
                manifestItem.Add(oItem);
            }
        }
    }
}
