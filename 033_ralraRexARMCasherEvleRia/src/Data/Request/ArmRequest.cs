/*
 * Generic request envelope that XmlSerializer writes as ArmRequest, with a RequestBody header
 * followed by the payload of type T as a CDATA section. The constructors fill the header with
 * fixed protocol label and version strings, the command, an id and a timestamp. The payload is
 * kept in RequestDataObject and only crosses XML through the RequestData property, which
 * serializes it through AttributeSerializer when T carries XmlExraDataAttribute and falls back to
 * the payload's own ToString otherwise. The setter reverses the same choice when a request is read
 * back.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.EvleRia.Data.Request
{
    [Serializable]
    [XmlRoot("ArmRequest")]
    public class ArmRequest<T> where T : ArmData
    {
        #region Constructors
        public ArmRequest(string command, Guid requestId, DateTime dateTime)
        {
            RequestBody = new RequestBody
            {
                ProtocolLabel = "OFDFNARMUKM",
                ProtocolVersion = "11.2",
                RequestId = requestId,
                DateTime = dateTime,
                Command = command,
                MsgFFDVer = "2",
                MsgContVer = "1"
            };
        }

        /// <summary>
        /// Each call gets a fresh Guid and the current local time.
        /// </summary>
        public ArmRequest(string command) : this(command, Guid.NewGuid(), DateTime.Now) { }

        /// <summary>
        /// Builds a request with an empty command and a fresh id and time.
        /// </summary>
        protected ArmRequest() : this(string.Empty, Guid.NewGuid(), DateTime.Now) { }
        #endregion
        #region Properties
        [XmlElement("RequestBody", Order = 1)]
        public RequestBody RequestBody { get; set; }
        /// <summary>
        /// Excluded from XML so the payload is written only once, inside the CDATA section.
        /// </summary>
        [XmlIgnore]
        public T RequestDataObject { get; set; }
        [XmlElement("RequestData", Order = 2)]
        public XmlCDataSection RequestData
        {
            // ReSharper disable once UnusedMember.Global
            get
            {
                // The XmlDocument only serves as a factory for the CDATA node.
                XmlDocument doc = new XmlDocument();
                return typeof(T).GetCustomAttributes(typeof(XmlExraDataAttribute), true).Any()
                    ? doc.CreateCDataSection(AttributeSerializer.Serialize(RequestDataObject).ToString())
                    : doc.CreateCDataSection(RequestDataObject.ToString());
            }
            set
            {
                // The same attribute check chooses the reader: attributed types go through an
                // Element tree and AttributeSerializer.Deserialize, others are read directly as T.
                RequestDataObject = typeof(T).GetCustomAttributes(typeof(XmlExraDataAttribute), true).Any()
                    ? (T)AttributeSerializer.Deserialize(ArmUtils.DeserializeObject<Element>(value.Value), typeof(T))
                    : ArmUtils.DeserializeObject<T>(value.Value);
            }
        }
        #endregion
        public override string ToString()
        {
            return ArmUtils.SerializeObject(this, false);
        }
    }
    [Serializable]
    public class RequestBody
    {
        [XmlElement("ProtocolLabel", Order = 1)]
        public string ProtocolLabel { get; set; }
        [XmlElement("ProtocolVersion", Order = 2)]
        public string ProtocolVersion { get; set; }
        [XmlElement("RequestId", Order = 3)]
        public Guid RequestId { get; set; }
        [XmlIgnore]
        public DateTime DateTime { get; set; }
        [XmlElement("DateTime", Order = 4)]
        public string DateTimeString
        {
            // The string form keeps whole seconds only, so fractional seconds are lost on a round
            // trip.
            get { return DateTime.ToString("yyyy-MM-dd HH:mm:ss"); }
            set { DateTime = ArmUtils.ParseDateTimeInvariant(value); }
        }
        [XmlElement("Command", Order = 5)]
        public string Command { get; set; }
        [XmlElement("msgFFDVer", Order = 6)]
        public string MsgFFDVer { get; set; }
        [XmlElement("msgContVer", Order = 7)]
        public string MsgContVer { get; set; }
    }
}
