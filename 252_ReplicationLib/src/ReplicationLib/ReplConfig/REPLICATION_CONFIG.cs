/*
 * Holds one replication configuration: its identity, role flags, access-point strings, session
 * counters, error settings, and the lists of tables and rest nodes that take part in exchange.
 * ToXml writes the scalar values as child nodes of a root, then documents and dictionaries as ROW
 * nodes, then the rest nodes and the error settings under their own nodes. Clone and Set both give
 * independent copies of the lists by cloning each item: Clone copies into a new object and Set
 * copies into this one. PartnerType, IsImportRest and IsReplicationNetwork are derived from stored
 * values without changing them, while the GLOBAL_CODE setter and the CREATE_SESSION_COUNT getter
 * normalise values as they pass.
 */
using System;
using ralraRex.MetaData.Core;
using System.Xml;
using System.Collections.Generic;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.Replication;
using System.Text.RegularExpressions;

namespace ReplicationLib.ReplConfig
{   
    /// <summary>
    /// Each instance creates its own lists, so a new config starts with empty, non-null lists that
    /// Clone and Set can iterate without checks.
    /// </summary>
    public class REPLICATION_CONFIG : ITableEditorItem, ICloneable
    {
        #region Vars

        /// <summary>
        /// Each new instance gets a fresh random id, but Clone keeps the same id and Set copies the
        /// source id, so copies identify as the same configuration.
        /// </summary>
        private Guid id_replication_config = Guid.NewGuid();

        private Guid id_contractor_global = Guid.Empty;

        /// <summary>
        /// Guid.Empty here means no network, and IsReplicationNetwork tests for exactly that value.
        /// </summary>
        private Guid id_replication_network = Guid.Empty;

        private bool is_self;

        private bool is_active;

        private bool is_center;

        /// <summary>
        /// Stored upper-cased by the GLOBAL_CODE setter.
        /// </summary>
        private string global_code;

        /// <summary>
        /// Seeded from GLOBAL_CODE the first time a code is set while this is still null.
        /// </summary>
        private string contractor_name;

        private string replication_network_name;
        
        /// <summary>
        /// Cloned item by item in Clone and Set, but ToXml does not write it.
        /// </summary>
        private List<REPLICATION_CONFIG_TABLE> elements = new List<REPLICATION_CONFIG_TABLE>();
        // document elements
        private List<REPLICATION_CONFIG_TABLE> documents = new List<REPLICATION_CONFIG_TABLE>();
        // dictionary elements
        private List<REPLICATION_CONFIG_TABLE> dictionaries = new List<REPLICATION_CONFIG_TABLE>();
        // rest elements
        private List<REPLICATION_CONFIG_NODE> rest = new List<REPLICATION_CONFIG_NODE>();
        // elements for manual export
        private List<REPLICATION_CONFIG_TABLE> elementsManualExport = new List<REPLICATION_CONFIG_TABLE>();

        private string ap_import;

        private string ap_export;

        private string export_model;

        private bool broadcast_changes_from_periferia;

        private string ap_rest;

        private bool exportRest;

        private bool dctNotNeedExport;

        /// <summary>
        /// Zero means unset, and the property getter replaces it with 50 on first read.
        /// </summary>
        private long create_session_count = 0;

        private long session_item_count_doc = 0;

        private long session_item_count_dct = 0;

        private long nextImportSession = 0;

        private long nextImportSessionDct = 0;        

        private long lastExportSessionDoc = 0;

        private long lastExportSessionDct = 0;

        private long lastImportSessionDctForAll = 0;

        private long lastExportSessionDctForAll = 0;

        private REPLICATION_ERROR_SETTINGS errorSettings = new REPLICATION_ERROR_SETTINGS();

        private int transport_type = 0;

        #endregion        
        #region IXmlSerializer Members

        /// <summary>
        /// Appends one child per scalar value to root. IS_SELF, IS_ACTIVE, IS_CENTER and
        /// BROADCAST_CHANGES_FROM_PERIFERIA are written as 1 or 0, whereas EXPORT_REST and
        /// DCT_NOT_NEED_EXPORT are passed to Utils.AddNode as bool values.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_REPLICATION_CONFIG", ID_REPLICATION_CONFIG);
            Utils.AddNode(root, "ID_CONTRACTOR_GLOBAL", ID_CONTRACTOR_GLOBAL);            
            Utils.AddNode(root, "ID_REPLICATION_NETWORK", ID_REPLICATION_NETWORK);
            Utils.AddNode(root, "GLOBAL_CODE", GLOBAL_CODE);            
            Utils.AddNode(root, "IS_SELF", IS_SELF ? 1 : 0);
            Utils.AddNode(root, "IS_ACTIVE", IS_ACTIVE ? 1 : 0);            
            Utils.AddNode(root, "IS_CENTER", IS_CENTER ? 1 : 0);
            Utils.AddNode(root, "AP_IMPORT", AP_IMPORT);            
            Utils.AddNode(root, "AP_EXPORT", AP_EXPORT);
            Utils.AddNode(root, "EXPORT_MODEL", EXPORT_MODEL);
            Utils.AddNode(root, "BROADCAST_CHANGES_FROM_PERIFERIA", BROADCAST_CHANGES_FROM_PERIFERIA ? 1 : 0);
            Utils.AddNode(root, "AP_REST", AP_REST);
            Utils.AddNode(root, "EXPORT_REST", EXPORT_REST);
            Utils.AddNode(root, "DCT_NOT_NEED_EXPORT", DCT_NOT_NEED_EXPORT);
            // Reading CREATE_SESSION_COUNT goes through its getter, so an unset count of 0 is
            // written as 50 and is also stored as 50 on this object.
            Utils.AddNode(root, "CREATE_SESSION_COUNT", CREATE_SESSION_COUNT);
            Utils.AddNode(root, "SESSION_ITEM_COUNT_DOC", SESSION_ITEM_COUNT_DOC);
            Utils.AddNode(root, "SESSION_ITEM_COUNT_DCT", SESSION_ITEM_COUNT_DCT);
            Utils.AddNode(root, "NEXT_IMPORT_SESSION", NEXT_IMPORT_SESSION);
            Utils.AddNode(root, "NEXT_IMPORT_SESSION_DCT", NEXT_IMPORT_SESSION_DCT);            
            Utils.AddNode(root, "LAST_EXPORT_SESSION_DOC", LAST_EXPORT_SESSION_DOC);
            Utils.AddNode(root, "LAST_EXPORT_SESSION_DCT", LAST_EXPORT_SESSION_DCT);
            Utils.AddNode(root, "LAST_IMPORT_SESSION_DCT_FOR_ALL", LAST_IMPORT_SESSION_DCT_FOR_ALL);
            Utils.AddNode(root, "LAST_EXPORT_SESSION_DCT_FOR_ALL", LAST_EXPORT_SESSION_DCT_FOR_ALL);
            Utils.AddNode(root, "TRANSPORT_TYPE", TRANSPORT_TYPE);

            #region Documents

            // Documents and dictionaries share one DOCUMENTS node. All documents come first, then
            // all dictionaries, each as a ROW, so the XML holds a single sequence with no
            // container marking which list a row came from.
            XmlNode xDocuments = Utils.AddNode(root, "DOCUMENTS", null);

            foreach (REPLICATION_CONFIG_TABLE corig in documents)
            {
                XmlNode xRow = Utils.AddNode(xDocuments, "ROW", null);
                corig.ToXml(xRow);
            }

            foreach (REPLICATION_CONFIG_TABLE corig in dictionaries)
            {
                XmlNode xRow = Utils.AddNode(xDocuments, "ROW", null);
                corig.ToXml(xRow);
            }


            #endregion
           
            #region Rest
            // Rest nodes go under IMPORT_REST, one ROW each, and an empty list still yields an
            // empty IMPORT_REST node.
            XmlNode xRest = Utils.AddNode(root, "IMPORT_REST", null);

            foreach (var replConfigNode in rest)
            {
                XmlNode xRow = Utils.AddNode(xRest, "ROW", null);
                replConfigNode.ToXml(xRow);
            }
            #endregion

            #region Error Settings
            // The error settings write their own children into this node through
            // REPLICATION_ERROR_SETTINGS.ToXml.
            XmlNode xErrorSettings = Utils.AddNode(root, "ERROR_SETTINGS");
            errorSettings.ToXml(xErrorSettings);
            #endregion
        }


        #endregion

        public REPLICATION_ERROR_SETTINGS ErrorSettings
        {
            get { return this.errorSettings; }
            set { this.errorSettings = value; }
        }

        /// <summary>
        /// The list setters replace the reference, so an assigned list is shared with the caller.
        /// Set later clears and refills whatever list is held here, including one handed in from
        /// outside.
        /// </summary>
        public List<REPLICATION_CONFIG_TABLE> Elements
        {
            get { return elements; }
            set { elements = value; }
        }

        public List<REPLICATION_CONFIG_TABLE> Documents
        {
            get { return documents; }
            set { documents = value; }
        }
               

        public List<REPLICATION_CONFIG_TABLE> Dictionaries
        {
            get { return this.dictionaries; }
            set { this.dictionaries = value; }
        }

        public List<REPLICATION_CONFIG_NODE> Rest
        {
            get { return rest; }
            set { rest = value; }
        }

        public List<REPLICATION_CONFIG_TABLE> ElementsManualExport
        {
            get { return elementsManualExport; }
            set { elementsManualExport = value; }
        }


        [TableKeyField]
        public string AP_IMPORT
        {
            get { return ap_import; }
            set { ap_import = value; }
        }

        [TableKeyField]
        public string AP_EXPORT
        {
            get { return ap_export; }
            set { ap_export = value; }
        }
        

        [TableKeyField]
        public string EXPORT_MODEL
        {
            get { return export_model; }
            set { export_model = value; }
        }

        [TableKeyField]
        public Guid ID_REPLICATION_CONFIG
        {
            get { return id_replication_config; }
            set { id_replication_config = value; }
        }

        [TableField]
        public Guid ID_CONTRACTOR_GLOBAL
        {
            get { return id_contractor_global; }
            set { id_contractor_global = value; }
        }

        [TableField]
        public Guid ID_REPLICATION_NETWORK
        {
            get { return id_replication_network; }
            set { id_replication_network = value; }
        }

        [TableField]
        public long NEXT_IMPORT_SESSION
        {
            get { return nextImportSession; }
            set { nextImportSession = value; }
        }

        [TableField]
        public long NEXT_IMPORT_SESSION_DCT
        {
            get { return nextImportSessionDct; }
            set { nextImportSessionDct = value; }
        }

        [TableField]
        public long LAST_EXPORT_SESSION_DOC
        {
            get { return lastExportSessionDoc; }
            set { lastExportSessionDoc = value; }
        }

        [TableField]
        public long LAST_EXPORT_SESSION_DCT
        {
            get { return lastExportSessionDct; }
            set { lastExportSessionDct = value; }
        }

        [TableField]
        public long LAST_IMPORT_SESSION_DCT_FOR_ALL
        {
            get { return lastImportSessionDctForAll; }
            set { lastImportSessionDctForAll = value; }
        }

        [TableField]
        public long LAST_EXPORT_SESSION_DCT_FOR_ALL
        {
            get { return lastExportSessionDctForAll; }
            set { lastExportSessionDctForAll = value; }
        }

        /// <summary>
        /// Zero is treated as unset: the getter stores and returns 50, so after a read the field is
        /// not 0 unless 0 is assigned again, while negative values pass through unchanged. Example:
        /// on a new object get returns 50; after set 10 it returns 10; after set 0 the next get
        /// returns 50.
        /// </summary>
        [TableField]
        public long CREATE_SESSION_COUNT
        {
            get 
            {
                if (create_session_count == 0)
                {
                    create_session_count = 50;
                }
                return this.create_session_count; 
            }
            set { create_session_count = value; }
        }

        /// <summary>
        /// Глобальный код БД
        /// </summary>
        [TableField]
        public string GLOBAL_CODE
        {
            get { return global_code; }
            set { 
                // Null stays null; any other value is upper-cased, so "ab12" is stored as "AB12".
                global_code = value == null ? null : value.ToUpper(); 

                // CONTRACTOR_NAME is seeded only while it is null, so it takes the first code
                // assigned and later codes leave it alone. Setting "ab12" and then "cd" leaves
                // CONTRACTOR_NAME as "AB12", and assigning a null code leaves it null.
                if (contractor_name == null)
                {
                    contractor_name = global_code;
                }
            }
        }

        /// <summary>
        /// Является ли определяющей (своей) конфигурацией
        /// </summary>
        [TableField]
        public bool IS_SELF
        {
            get { return is_self; }
            set { is_self = value; }
        }

        /// <summary>
        /// Является ли активной конфигурацией
        /// </summary>
        [TableField]
        public bool IS_ACTIVE
        {
            get { return is_active; }
            set { is_active = value; }
        }
                        
        /// <summary>
        /// Является ли конфигурацией ЦБ
        /// </summary>
        [TableKeyField]
        public bool IS_CENTER
        {
            get { return is_center; }
            set { is_center = value; }
        }

        /// <summary>
        /// Имя контрагента, занимающегося репликацией
        /// </summary>
        [TableKeyField]
        public string CONTRACTOR_NAME
        {
            get { return contractor_name; }
            set { contractor_name = value; }
        }


        [TableField]
        public string REPLICATION_NETWORK_NAME
        {
            get { return replication_network_name; }
            set { replication_network_name = value; }
        }

        /// <summary>
        /// Количество элементов в собранном пакете обмена
        /// </summary>
        [TableKeyField]
        public long SESSION_ITEM_COUNT_DOC
        {
            get { return session_item_count_doc; }
            set { session_item_count_doc = value; }
        }

        [TableKeyField]
        public long SESSION_ITEM_COUNT_DCT
        {
            get { return session_item_count_dct; }
            set { session_item_count_dct = value; }
        }


        [TableKeyField]
        public bool BROADCAST_CHANGES_FROM_PERIFERIA
        {
            get { return broadcast_changes_from_periferia; }
            set { broadcast_changes_from_periferia = value; }
        }


        [TableKeyField]
        public string AP_REST
        {
            get { return ap_rest; }
            set { ap_rest = value; }
        }


        [TableKeyField]
        public bool EXPORT_REST
        {
            get { return exportRest; }
            set { exportRest = value; }
        }

        [TableKeyField]
        public bool DCT_NOT_NEED_EXPORT
        {
            get { return dctNotNeedExport; }
            set { dctNotNeedExport = value; }
        }

        [TableKeyField]
        public int TRANSPORT_TYPE
        {
            get { return transport_type; }
            set { transport_type = value; }
        }

        /// <summary>
        /// Returns null when GLOBAL_CODE is 1 to 8 ASCII letters or digits, and an error message
        /// otherwise. For example, "AB12" passes, while "", "ABCDEFGHI" (9 characters) and "AB-1"
        /// fail. Regex.IsMatch throws on null input, so GLOBAL_CODE must be set before this is
        /// called.
        /// </summary>
        public string ValidateGlobalCode()
        {
            string ret = null;
            Regex reg1 = new Regex("^([a-z]|[A-Z]|[0-9]){1,8}$");
            if (!reg1.IsMatch(GLOBAL_CODE))
            {
                ret = "Не правильно задан код БД, он должен содержать от 1 до 8 символов из следующих: a-z, A-Z, 0-9";
            }
            return ret;
        }

        /// <summary>
        /// MemberwiseClone copies the scalars and string references. The error settings and each of
        /// the five lists are then replaced with new instances holding clones of the items, so
        /// editing the copy's lists or their items leaves this object untouched.
        /// </summary>
        public object Clone()
        {
            REPLICATION_CONFIG rstruct = (REPLICATION_CONFIG)this.MemberwiseClone();

            rstruct.ErrorSettings = (REPLICATION_ERROR_SETTINGS)this.ErrorSettings.Clone();

            rstruct.Elements = new List<REPLICATION_CONFIG_TABLE>();
            
            foreach (REPLICATION_CONFIG_TABLE table in this.Elements)
            {
                rstruct.Elements.Add((REPLICATION_CONFIG_TABLE)table.Clone());
            }

            rstruct.Documents = new List<REPLICATION_CONFIG_TABLE>();

            foreach (REPLICATION_CONFIG_TABLE table in this.Documents)
            {
                rstruct.Documents.Add((REPLICATION_CONFIG_TABLE)table.Clone());
            }

            rstruct.Dictionaries = new List<REPLICATION_CONFIG_TABLE>();

            foreach (REPLICATION_CONFIG_TABLE table in this.Dictionaries)
            {
                rstruct.Dictionaries.Add((REPLICATION_CONFIG_TABLE)table.Clone());
            }

            rstruct.Rest = new List<REPLICATION_CONFIG_NODE>();

            foreach (REPLICATION_CONFIG_NODE table in this.Rest)
            {
                rstruct.Rest.Add((REPLICATION_CONFIG_NODE)table.Clone());
            }

            rstruct.ElementsManualExport = new List<REPLICATION_CONFIG_TABLE>();
            foreach (REPLICATION_CONFIG_TABLE table in this.ElementsManualExport)
            {
                rstruct.ElementsManualExport.Add((REPLICATION_CONFIG_TABLE)table.Clone());
            }

            return rstruct;
        }

        /// <summary>
        /// Copies the source's values into this object in place and returns this. Existing list
        /// instances are kept, cleared and refilled with clones, so any references held elsewhere
        /// to these lists see the new contents. String.Copy throws on null, so the source must have
        /// non-null GLOBAL_CODE, EXPORT_MODEL and AP_REST, and non-null strings in its error
        /// settings.
        /// </summary>
        public object Set(REPLICATION_CONFIG from)
        {
            this.ID_REPLICATION_CONFIG = from.ID_REPLICATION_CONFIG;
            this.ID_CONTRACTOR_GLOBAL = from.ID_CONTRACTOR_GLOBAL;
            this.ID_REPLICATION_NETWORK = from.ID_REPLICATION_NETWORK;
            // Going through the GLOBAL_CODE setter upper-cases the code and may seed
            // CONTRACTOR_NAME if it is still null.
            this.GLOBAL_CODE = String.Copy(from.GLOBAL_CODE);
            this.IS_SELF = from.IS_SELF;
            this.IS_ACTIVE = from.IS_ACTIVE;
            this.AP_IMPORT = from.AP_IMPORT;
            this.AP_EXPORT = from.AP_EXPORT;
            this.EXPORT_MODEL = String.Copy(from.EXPORT_MODEL);
            this.BROADCAST_CHANGES_FROM_PERIFERIA = from.BROADCAST_CHANGES_FROM_PERIFERIA;
            this.AP_REST = String.Copy(from.AP_REST);
            this.EXPORT_REST = from.EXPORT_REST;
            this.DCT_NOT_NEED_EXPORT = from.DCT_NOT_NEED_EXPORT;
            // The source getter turns an unset 0 into 50 and stores it in the source, so this
            // object never receives 0 from here.
            this.CREATE_SESSION_COUNT = from.CREATE_SESSION_COUNT;
            this.SESSION_ITEM_COUNT_DOC = from.SESSION_ITEM_COUNT_DOC;
            this.SESSION_ITEM_COUNT_DCT = from.SESSION_ITEM_COUNT_DCT;
            this.NEXT_IMPORT_SESSION = from.NEXT_IMPORT_SESSION;
            this.NEXT_IMPORT_SESSION_DCT = from.NEXT_IMPORT_SESSION_DCT;
            this.LAST_EXPORT_SESSION_DOC = from.LAST_EXPORT_SESSION_DOC;
            this.LAST_EXPORT_SESSION_DCT = from.LAST_EXPORT_SESSION_DCT;
            this.LAST_IMPORT_SESSION_DCT_FOR_ALL = from.LAST_IMPORT_SESSION_DCT_FOR_ALL;
            this.LAST_EXPORT_SESSION_DCT_FOR_ALL = from.LAST_EXPORT_SESSION_DCT_FOR_ALL;
            this.TRANSPORT_TYPE = from.TRANSPORT_TYPE;
            this.Elements.Clear();

            foreach (REPLICATION_CONFIG_TABLE table in from.Elements)
            {
                this.Elements.Add((REPLICATION_CONFIG_TABLE)table.Clone());
            }

            this.documents.Clear();

            foreach (REPLICATION_CONFIG_TABLE table in from.documents)
            {
                this.documents.Add((REPLICATION_CONFIG_TABLE)table.Clone());
            }

            this.dictionaries.Clear();

            foreach (REPLICATION_CONFIG_TABLE table in from.dictionaries)
            {
                this.dictionaries.Add((REPLICATION_CONFIG_TABLE)table.Clone());
            }

            this.rest.Clear();

            foreach (REPLICATION_CONFIG_NODE table in from.rest)
            {
                this.rest.Add((REPLICATION_CONFIG_NODE)table.Clone());
            }

            this.ElementsManualExport.Clear();
            foreach (REPLICATION_CONFIG_TABLE table in from.ElementsManualExport)
            {
                this.ElementsManualExport.Add((REPLICATION_CONFIG_TABLE)table.Clone());
            }
            // Error settings are copied into the existing object rather than replaced, so a
            // reference to ErrorSettings taken earlier stays current.
            this.ErrorSettings.Set(from.ErrorSettings);

            return this;
        }

        /// <summary>
        /// True when at least one rest node has IMPORT_REST set; an empty list gives false.
        /// </summary>
        public bool IsImportRest
        {
            get
            {
                return (Rest.Find(rcn => rcn.IMPORT_REST) != null);
            }
        }

        /// <summary>
        /// IS_CENTER takes precedence over EXPORT_MODEL. Otherwise the match is exact and
        /// case-sensitive: "PERIFERIA" gives Periferia, while "periferia", any other text or a null
        /// model falls to None.
        /// </summary>
        public EReplicationPartnerType PartnerType
        {
            get
            {
                if (this.IS_CENTER)
                {
                    return EReplicationPartnerType.Center;
                }
                switch (this.EXPORT_MODEL) 
                {
                    case "CENTER": return EReplicationPartnerType.Center;
                    case "PERIFERIA": return EReplicationPartnerType.Periferia;
                    case "AUDITOR": return EReplicationPartnerType.Auditor;
                    default: return EReplicationPartnerType.None;
                }
            }
        }

        /// <summary>
        /// True for any id other than Guid.Empty, which is the value a new config starts with.
        /// </summary>
        public bool IsReplicationNetwork
        {
            get { return (ID_REPLICATION_NETWORK.Equals(Guid.Empty) ? false : true); }
        }
    }
}
