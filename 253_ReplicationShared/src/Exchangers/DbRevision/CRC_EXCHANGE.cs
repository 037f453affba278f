/*
 * Holds one exchange record: its ids, the contractors on both ends, a number and date, the session
 * type and the export parameters as XML. Type and parameters each have two linked forms: TYPE
 * parses a string into sessionType and SessionType writes the enum name back, while PARAMS parses
 * text into xmlParams and XmlParams stores the document's InnerXml. SetParamsFromParamCollection
 * fills both from a parameter collection, and ToXml writes the fields that are sent to the
 * database when the record is saved.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;


namespace ReplicationShared.Exchangers.DbRevision
{
    public class CRC_EXCHANGE
    {
        private long number;
        private DateTime date;
        private string type;
        private string _params;
        private Guid id_contractor_to;
        private Guid id_contractor_from;
        /// <summary>
        /// Each new instance gets a fresh id at construction, so a record built in code can be
        /// saved and referenced without assigning one; a loader can still overwrite it through the
        /// setter.
        /// </summary>
        private Guid id_crc_exchange = Guid.NewGuid();
        private Guid id_crc_exchange_request;
        private CrcExchangeSessionType sessionType; // локальный тип сессии, обработчика
        private XmlDocument xmlParams; // параметры экспорта данных

        #region DataBase properties

        public Guid ID_CRC_EXCHANGE_REQUEST
        {
            get { return id_crc_exchange_request; }
            set { id_crc_exchange_request = value; }
        }

        public Guid ID_CRC_EXCHANGE
        {
            get { return id_crc_exchange; }
            set { id_crc_exchange = value; }
        }

        public long NUMBER
        {
            get { return number; }
            set { number = value; }
        }

        public DateTime DATE
        {
            get { return date; }
            set { date = value; }
        }

        public string TYPE
        {
            get { return type; }
            set
            {
                type = value;
                // The string is turned into the typed value through
                // CrcExchangeSessionTypeDescription, so reading SessionType after setting TYPE
                // gives the parsed enum.
                CrcExchangeSessionTypeDescription d = new CrcExchangeSessionTypeDescription(type);
                sessionType = d.Type;
            }
        }

        public CrcExchangeSessionType SessionType
        {
            get { return sessionType; }
            private set
            {
                sessionType = value;
                // This is the reverse direction: the string form becomes the enum's ToString. It
                // is private and only set by SetParamsFromParamCollection.
                type = sessionType.ToString();
            }
        }

        public XmlDocument XmlParams
        {
            get { return xmlParams; }
            private set
            {
                xmlParams    = value;
                // InnerXml is read at once, so a null document throws here; the text kept in
                // _params is what PARAMS then returns.
                this._params = this.xmlParams.InnerXml;
            }
        }

        public string PARAMS
        {
            get { return this._params; }
            set
            {
                this._params = value;
                XmlDocument doc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities named in the
                // text.
                doc.XmlResolver = null;
                // _params is assigned before parsing, so if LoadXml throws an XmlException on
                // malformed text, PARAMS holds the new text while XmlParams keeps the previous
                // document.
                doc.LoadXml(this._params);
                xmlParams = doc;
            }
        }

        public Guid ID_CONTRACTOR_FROM
        {
            get { return id_contractor_from; }
            set { id_contractor_from = value; }
        }

        public Guid ID_CONTRACTOR_TO
        {
            get { return id_contractor_to; }
            set { id_contractor_to = value; }
        }
       
        #endregion

        #region DataBase methods

        /// <summary>
        /// TYPE is written from sessionType and PARAMS from xmlParams, not from the raw strings.
        /// XmlParams or PARAMS must be set first, because a null xmlParams makes InnerXml throw.
        /// NUMBER, DATE and ID_CONTRACTOR_FROM are not written.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            root.AddNode("ID_CRC_EXCHANGE", ID_CRC_EXCHANGE);
            root.AddNode("TYPE", sessionType.ToString());
            root.AddNode("PARAMS", xmlParams.InnerXml);
            root.AddNode("ID_CONTRACTOR_TO", id_contractor_to);
            root.AddNode("ID_CRC_EXCHANGE_REQUEST", id_crc_exchange_request);
        }
        #endregion

        #region Params handle methods

        public void SetParamsFromParamCollection(ICrcExchangeParamCollection collection)
        {
            // The type is set before the parameters; both go through the private setters so the
            // string forms stay in step.
            this.SessionType = collection.TypeName;
            this.XmlParams = collection.ToXml();
        }
        #endregion
    }
}
