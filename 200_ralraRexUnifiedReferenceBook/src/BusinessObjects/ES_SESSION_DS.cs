/*
 * Holds one exchange-session record whose persisted properties are marked TableField. A new
 * instance starts with a fresh GUID, the local creation time, state "NEW", direction "IMPORT" and
 * change model "DIFF", and all counters and codes are at zero. ToXml writes a subset of the fields
 * into a node in a fixed order.
 */
using System;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Xml;
using System.Xml.XPath;

namespace ralraRex.UnifiedReferenceBook.BusinessObjects
{
    [Serializable]
    public class ES_SESSION_DS
    {
        /// <summary>
        /// Generated per instance, so two sessions built without an assigned id never share one.
        /// </summary>
        Guid _guidSessionDs = Guid.NewGuid();
        Guid _guidSettings = Guid.Empty;
        /// <summary>
        /// Local time at construction, not UTC; anything that compares it with other timestamps
        /// must use the same clock.
        /// </summary>
        DateTime _createdDate = DateTime.Now;
        long _sessionNumber;
        string _sessionState = "NEW";
        string _direction = "IMPORT";
        string _apExport = "";
        string _apImport = "";
        long _kodDrugstoreFrom;
        long _kodDrugstoreTo;
        string _modelChange = "DIFF";
        long _itemsCount;
        long _errorsCount;

        [MetaData.Core.TableField]
        public Guid GUID_SESSION_DS { get { return _guidSessionDs; } set { _guidSessionDs = value; } }

        [MetaData.Core.TableField]
        public Guid GUID_SETTINGS { get { return _guidSettings; } set { _guidSettings = value; } }

        [MetaData.Core.TableField]
        public DateTime CREATED_DATE { get { return _createdDate; } set { _createdDate = value; } }

        [MetaData.Core.TableField]
        public long SESSION_NUMBER { get { return _sessionNumber; } set { _sessionNumber = value; } }

        [MetaData.Core.TableField]
        public string SESSION_STATE { get { return _sessionState; } set { _sessionState = value; } }

        [MetaData.Core.TableField]
        public string DIRECTION { get { return _direction; } set { _direction = value; } }

        [MetaData.Core.TableField]
        public string AP_EXPORT { get { return _apExport; } set { _apExport = value; } }

        [MetaData.Core.TableField]
        public string AP_IMPORT { get { return _apImport; } set { _apImport = value; } }

        [MetaData.Core.TableField]
        public long KOD_DRUGSTORE_FROM { get { return _kodDrugstoreFrom; } set { _kodDrugstoreFrom = value; } }

        [MetaData.Core.TableField]
        public long KOD_DRUGSTORE_TO { get { return _kodDrugstoreTo; } set { _kodDrugstoreTo = value; } }

        [MetaData.Core.TableField]
        public string MODEL_CHANGE { get { return _modelChange; } set { _modelChange = value; } }

        [MetaData.Core.TableField]
        public long ITEMS_COUNT { get { return _itemsCount; } set { _itemsCount = value; } }

        [MetaData.Core.TableField]
        public long ERRORS_COUNT { get { return _errorsCount; } set { _errorsCount = value; } }

        /// <summary>
        /// GUID_SETTINGS, AP_EXPORT and AP_IMPORT are not written here, so this output alone does
        /// not tie the session back to its settings record.
        /// </summary>
        public void ToXml( XmlNode root )
        {
            root.AddNode( "GUID_SESSION_DS" , GUID_SESSION_DS );

            root.AddNode( "CREATED_DATE" , CREATED_DATE );

            root.AddNode( "SESSION_NUMBER" , SESSION_NUMBER );

            root.AddNode( "SESSION_STATE" , SESSION_STATE );

            root.AddNode( "DIRECTION" , DIRECTION );

            root.AddNode( "KOD_DRUGSTORE_FROM" , KOD_DRUGSTORE_FROM );

            root.AddNode( "KOD_DRUGSTORE_TO" , KOD_DRUGSTORE_TO );

            root.AddNode( "MODEL_CHANGE" , MODEL_CHANGE );

            root.AddNode( "ITEMS_COUNT" , ITEMS_COUNT );

            root.AddNode( "ERRORS_COUNT" , ERRORS_COUNT );
        }
    }
}
