/*
 * Generic response envelope that XmlSerializer reads and writes as ArmResponse, with a
 * ResponseBody header holding result and error fields and the payload of type T carried as a CDATA
 * section. Reading ResponseData fills ResponseDataObject: payloads whose type carries
 * XmlExraDataAttribute go through an Element tree and AttributeSerializer, others are read
 * directly as T. Writing uses the payload's ToString in both cases, unlike ArmRequest.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.EvleRia.Data.Request
{
    [Serializable]
    [XmlRoot("ArmResponse")]
    public class ArmResponse<T> where T : ArmData
    {
        #region ArmResponse
        [XmlElement("ResponseBody", Order = 1)]
        public ResponseBody ResponseBody { get; set; }

        [XmlIgnore]
        public T ResponseDataObject { get; set; }

        [XmlElement("ResponseData", Order = 2)]
        public XmlCDataSection ResponseData
        {
            // ReSharper disable once UnusedMember.Global
            get
            {
                var doc = new XmlDocument();
                // Requires ResponseDataObject to be set before the envelope is written.
                return doc.CreateCDataSection(ResponseDataObject.ToString());
            }
            set
            {
                // Empty or whitespace CDATA yields a new T from its parameterless constructor
                // instead of parsing, so responses without data still produce an object.
                ResponseDataObject = typeof(T).GetCustomAttributes(typeof(XmlExraDataAttribute), true).Any()
                    ? string.IsNullOrWhiteSpace(value.Value) ? (T)Activator.CreateInstance(typeof(T)) : ((T)AttributeSerializer.Deserialize(ArmUtils.DeserializeObject<Element>(value.Value), typeof(T)))
                    : string.IsNullOrWhiteSpace(value.Value) ? (T)Activator.CreateInstance(typeof(T)) : ArmUtils.DeserializeObject<T>(value.Value);
            }
        }

        #endregion

        public override string ToString()
        {
            return ArmUtils.SerializeObject(this, false);
        }
    }
    [Serializable]
    public class ResponseBody
    {
        [XmlElement("ProtocolLabel")]
        public string ProtocolLabel { get; set; }
        [XmlElement("ProtocolVersion")]
        public string ProtocolVersion { get; set; }
        [XmlElement("RequestId")]
        public Guid RequestId { get; set; }
        [XmlElement("Result")]
        public int Result { get; set; }
        [XmlElement("ErrorCategory")]
        public int ErrorCategory { get; set; }
        [XmlElement("ErrorSource")]
        public string ErrorSource { get; set; }
        [XmlElement("ErrorCode")]
        public int ErrorCode { get; set; }
        [XmlElement("ErrorDescription")]
        public string ErrorDescription { get; set; }
        [XmlElement("Command")]
        public string Command { get; set; }
        [XmlElement("msgFFDVer")]
        public string MsgFFDVer { get; set; }
        [XmlElement("msgContVer")]
        public string MsgContVer { get; set; }
        [XmlElement("processingMode")]
        public string ProcessingMode { get; set; }
        [XmlElement("sessionId")]
        public Guid SessionId { get; set; }
    }
}
