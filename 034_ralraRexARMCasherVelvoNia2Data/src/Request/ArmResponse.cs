/*
 * Wraps a response as XML: a ResponseBody status header comes first, then the payload as CDATA
 * text. The payload lives in ResponseDataObject. ResponseData converts it to and from text on each
 * access, and uses the attribute-driven element converter when T carries XmlExraDataAttribute and
 * plain XML deserialization otherwise. ToString serializes the whole envelope.
 */
namespace ralraRex.ARMCasher.VelvoNia._2.Data.Request
{
    using System;

    using System.Xml.Serialization;

    using ralraRex.ARMCasher.EvleRia.Data.DataConverter;
    using System.Linq;
    using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// T must derive from ArmData and needs a public parameterless constructor, because blank
	/// payload text is answered with a new T.
	/// </summary>
	[Serializable]
	[XmlRoot("ArmResponse")]
	public class ArmResponse<T> where T : ArmData
	{
		/// <summary>
		/// Тело ответа
		/// </summary>
		[XmlElement("ResponseBody", Order = 1)]
		public ResponseBody ResponseBody { get; set; }

		[XmlIgnore]
		public T ResponseDataObject { get; set; }

		/// <summary>
		/// Данные ответа
		/// </summary>
		[XmlElement("ResponseData", Order = 2)]
		public System.Xml.XmlCDataSection ResponseData
		{
			get
			{
				// The document only serves as a factory for the CDATA node, whose text comes from
				// the payload's ToString, so ResponseDataObject must be set before serializing.
				var doc = new System.Xml.XmlDocument();
				return doc.CreateCDataSection(ResponseDataObject.ToString());
			}

			set
			{
				// The true flag counts inherited attributes, so a subclass of an attributed type
				// also takes the element path.
				if (typeof(T).GetCustomAttributes(typeof(XmlExraDataAttribute), true).Any())
				{
					ResponseDataObject = string.IsNullOrWhiteSpace(value.Value)
						? (T)Activator.CreateInstance(typeof(T))
						: (T)AttributeSerializer.Deserialize(ArmUtils.DeserializeObject<DataConverter.Element>(value.Value), typeof(T));
					return;
				}

				// Blank or whitespace text yields a fresh default T instead of a parse attempt.
				ResponseDataObject = string.IsNullOrWhiteSpace(value.Value)
						? (T)Activator.CreateInstance(typeof(T))
						: ArmUtils.DeserializeObject<T>(value.Value);
			}
		}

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
