/*
 * Holds one exchange-settings record and the per-table entries under it, with every persisted
 * property marked TableField. ToXml writes the record's fields into a node and then gives each
 * table entry its own ITEMS child to write itself into. GetImportOrderPosition turns a file path
 * into a table name and looks up that table's import order among the entries.
 * ES_EXCHANGE_SETTINGS_TABLE can be filled from a DataRow or left with defaults, including a fresh
 * GUID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.IO;
using System.Xml;
using System.Xml.XPath;

namespace ralraRex.UnifiedReferenceBook.BusinessObjects
{
    [Serializable]
    public class ES_EXCHANGE_SETTINGS
    {
        Guid _guidSettings = Guid.Empty;
        Guid _idContractorGlobal = Guid.Empty;
        long _esKodContractor = 0;
        string _apExport = string.Empty;
        string _apImport = string.Empty;
        bool _isActive = false;
        int _sessionNum = 0;
        string _xmlData = string.Empty;
        DateTime _deleted = DateTime.MinValue;
        private DateTime last_created_date = new DateTime(1900, 1, 1);

        /// <summary>
        /// Readonly and exposed without a copy, so callers add and remove entries directly in this
        /// list, and both ToXml and GetImportOrderPosition read whatever it holds at call time.
        /// </summary>
        readonly List<ES_EXCHANGE_SETTINGS_TABLE> _items = new List<ES_EXCHANGE_SETTINGS_TABLE>();
        public List<ES_EXCHANGE_SETTINGS_TABLE> Items { get { return _items; } }

        [MetaData.Core.TableField]
        public Guid GUID_SETTINGS { get { return _guidSettings; } set { _guidSettings = value; } }

        [MetaData.Core.TableField]
        public bool IS_ACTIVE { get { return _isActive; } set { _isActive = value; } }

        [MetaData.Core.TableField]
        public Guid ID_CONTRACTOR_GLOBAL { get { return _idContractorGlobal; } set { _idContractorGlobal = value; } }

        [MetaData.Core.TableField]
        public long ES_KOD_CONTRACTOR { get { return _esKodContractor; } set { _esKodContractor = value; } }

        [MetaData.Core.TableField]
        public string AP_EXPORT { get { return _apExport; } set { _apExport = value; } }

        [MetaData.Core.TableField]
        public string AP_IMPORT { get { return _apImport; } set { _apImport = value; } }

        [MetaData.Core.TableField]
        public int SESSION_NUM { get { return _sessionNum; } set { _sessionNum = value; } }

        [MetaData.Core.TableField]
        public string XML_DATA { get { return _xmlData; } set { _xmlData = value; } }

        [MetaData.Core.TableField]
        public DateTime DELETED { get { return _deleted; } set { _deleted = value; } }

        [MetaData.Core.TableField]
        public DateTime LAST_CREATED_DATE { get => last_created_date; set => last_created_date = value; }

        public void ToXml( XmlNode root )
        {
            root.AddNode( "GUID_SETTINGS" , GUID_SETTINGS );

            root.AddNode( "IS_ACTIVE" , IS_ACTIVE );

            root.AddNode( "ID_CONTRACTOR_GLOBAL" , ID_CONTRACTOR_GLOBAL );

            root.AddNode( "ES_KOD_CONTRACTOR" , ES_KOD_CONTRACTOR );

            root.AddNode( "AP_EXPORT" , AP_EXPORT );

            root.AddNode( "AP_IMPORT" , AP_IMPORT );

            // Cast to long, which selects the same AddNode overload that ES_KOD_CONTRACTOR uses.
            root.AddNode( "SESSION_NUM" , ( long )SESSION_NUM );

            root.AddNode( "XML_DATA" , XML_DATA );

            root.AddNode( "DELETED" , DELETED );

            foreach( var item in _items )
            {
                // The cast on null selects the string overload; the node it returns becomes the
                // root the entry writes into, so each entry gets its own ITEMS node.
                item.ToXml( root.AddNode( "ITEMS" , ( string )null ) );
            }
        }

        /// <summary>
        /// Example: "C:\in\supplier.xml" becomes "SUPPLIER", which is renamed "SUPPLIER_CODE" and
        /// gets a base of 100; an entry with that TABLE_NAME_XML and ORDER_IMPORT 5 yields 105. A
        /// null path gives null here, so ToUpper throws.
        /// </summary>
        public int GetImportOrderPosition( string tableName )
        {
            var order = 0;
            // ToUpper uses the current culture, and the match below is case-sensitive, so
            // TABLE_NAME_XML must be stored upper-case to match.
            tableName = Path.GetFileNameWithoutExtension( tableName ).ToUpper();
            if( tableName == "SUPPLIER" )
            {
                tableName = "SUPPLIER_CODE";
            }

            if( tableName == "SUPPLIER_CODE" )
            {
                order = 100;
            }

            // The first matching entry wins; when nothing matches the result is 0, and the
            // SUPPLIER_CODE base of 100 is dropped as well.
            foreach( var t in _items )
            {
                if( t.TABLE_NAME_XML == tableName )
                {
                    return order + t.ORDER_IMPORT;
                }
            }

            return 0;
        }
    }

    [Serializable]
    public class ES_EXCHANGE_SETTINGS_TABLE
    {
        Guid _guidSettings = Guid.Empty;
        /// <summary>
        /// Each new instance starts with a newly generated GUID; the DataRow constructor overwrites
        /// it, but a null row keeps it.
        /// </summary>
        Guid _guidSettingsTable = Guid.NewGuid();
        string _tableName = "";
        string _tableNameXml = "";
        bool _import;
        bool _export;
        int _orderImport;

        public ES_EXCHANGE_SETTINGS_TABLE()
        {}

        public ES_EXCHANGE_SETTINGS_TABLE( DataRow row )
        {
            if( row == null )
            {
                // A null row leaves every field at its default.
                return;
            }

            GUID_SETTINGS_TABLE = row.GetGuid( "GUID_SETTINGS_TABLE" );
            GUID_SETTINGS = row.GetGuid( "GUID_SETTINGS" );
            TABLE_NAME_XML = row.GetString( "TABLE_NAME_XML" );
            TABLE_NAME = row.GetString( "TABLE_NAME" );
            // The value from GetInt is cast to int before it is stored in ORDER_IMPORT.
            ORDER_IMPORT = ( int )row.GetInt( "ORDER_IMPORT" );
            IMPORT = row.GetBool( "IMPORT" );
            EXPORT = row.GetBool( "EXPORT" );
        }

        [MetaData.Core.TableField]
        public Guid GUID_SETTINGS_TABLE { get { return _guidSettingsTable; } set { _guidSettingsTable = value; } }

        [MetaData.Core.TableField]
        public Guid GUID_SETTINGS { get { return _guidSettings; } set { _guidSettings = value; } }

        [MetaData.Core.TableField]
        public string TABLE_NAME { get { return _tableName; } set { _tableName = value; } }

        [MetaData.Core.TableField]
        public bool IMPORT { get { return _import; } set { _import = value; } }

        [MetaData.Core.TableField]
        public bool EXPORT { get { return _export; } set { _export = value; } }

        [MetaData.Core.TableField]
        public string TABLE_NAME_XML { get { return _tableNameXml; } set { _tableNameXml = value; } }

        [MetaData.Core.TableField]
        public int ORDER_IMPORT { get { return _orderImport; } set { _orderImport = value; } }

        public void ToXml( XmlNode root )
        {
            root.AddNode( "GUID_SETTINGS_TABLE" , GUID_SETTINGS_TABLE );

            root.AddNode( "GUID_SETTINGS" , GUID_SETTINGS );

            root.AddNode( "TABLE_NAME_XML" , TABLE_NAME_XML );

            root.AddNode( "TABLE_NAME" , TABLE_NAME );

            root.AddNode( "ORDER_IMPORT" , ( long )ORDER_IMPORT );

            root.AddNode( "IMPORT" , IMPORT );

            root.AddNode( "EXPORT" , EXPORT );
        }
    }
}
